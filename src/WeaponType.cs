/// <summary>
/// Saved weapon lists hold these int values, so reordering them changes the meaning of old saves.
/// </summary>
public enum WeaponType {
	Pistol,
	SubMachine,
	ShotGun,
	FlameTrower,
	DistractionGrenade
}
