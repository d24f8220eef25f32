// The rider's turn animation.
public enum CharacterState {
	Idle,
	Left,
	Right
}
