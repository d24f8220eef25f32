// Where a vehicle is placed on the road, which decides the lane change its AI makes.
public enum CarPosition {
	Normal,
	Right,
	Left,
	CenterLeft,
	CenterRight
}
