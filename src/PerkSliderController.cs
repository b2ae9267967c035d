using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class PerkSliderController : MonoBehaviour {
	
	public int perkValue;
	public int maxValue;
	public float constantValue = 1.2f;

	private Slider thisSlider;
	// Use this for initialization
	void Start () {
		thisSlider = GetComponent<Slider> ();
		thisSlider.maxValue = maxValue;
	}
	
	// Update is called once per frame
	void Update () {
		// Set every frame. Example: perkValue 5 × 1.2 shows 6. The slider clamps anything above
		// maxValue.
		thisSlider.value = perkValue*constantValue;	
	}
}
