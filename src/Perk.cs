/*
 * Gives a multiplier from the stored rank: rank 3 at 0.1 per rank yields 1.3.
 */
using UnityEngine;

public class Perk : MonoBehaviour {
	public PerkType perkType;
	public float valueIncreasedPerRank;
	public string perkName;
	public int[] pricePerk;
	public int maxPerkValue;

	public float GetValueOfPerk(){
		int rank = DataController.GetPerkRank (perkType);
		return 1.0f + (rank * valueIncreasedPerRank);
	}
}
