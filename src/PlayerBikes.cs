/// <summary>
/// Enum of the three bikes: GANGBIKE, SUPERBIKE and DIRTBIKE, numbered 0–2.
/// </summary>
public enum PlayerBikes {
	GANGBIKE,
	SUPERBIKE,
	DIRTBIKE
}
