using UnityEngine;
using System.Collections;

public class LightningController : MonoBehaviour
{

	public float min = 7;			//min/max time between each shock effect
	public float max = 15;
	public float shockTime = 1;
	public float shockIntensity = 0.5f;
	public Color[] shockColors;		//different colored frames for shock - like a replay effect
	private float next;
	private Color normalColor;
	public float normalIntensity;
	
	// Use this for initialization
	void Start ()
	{
		normalColor = light.color;
		normalIntensity = light.intensity;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// next starts at 0, so the first flash fires on the first frame after fixed time passes 0.
		if(Time.fixedTime > next)
		{
			GetNext();
			StartCoroutine(GenerateShock());
		}
	}
	
	void GetNext()	
	{
		next = Random.Range(min, max) + Time.fixedTime;
	}
	
	IEnumerator GenerateShock()
	{
		light.intensity = shockIntensity;
		audio.Play();
		
		// With no shock colours, nothing yields and the normal light comes back in the same frame.
		for (int i = 0; i<shockColors.Length; i++)
		{
			light.color = shockColors[i];
			// Each colour is held for an equal share. Example: 1 s over 4 colours gives 0.25 s
			// each.
			yield return new WaitForSeconds(shockTime/shockColors.Length);
		}
		
		light.intensity = normalIntensity;
		light.color = normalColor;
	}
}
