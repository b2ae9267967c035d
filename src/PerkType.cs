/// <summary>
/// Perks whose rank DataController stores under "PerkRank" plus the perk's name.
/// </summary>
public enum PerkType {
	Armor,
	Speed,
	Reload
}
