/// <summary>
/// Pickup kinds; GameController uses None when no timed pickup is active.
/// </summary>
public enum DropType {
	None,
	Skull,
	InstantKill,
	FullAmmo
}
