/*
 * Flips this object's LensFlare every 0.5 s from Start, for a one-second blink; the first call
 * disables it because Toggle starts false.
 */
using UnityEngine;

public class TicToc : MonoBehaviour {

	private bool Toggle;
	
	void Start()
	{
		InvokeRepeating("ToggleMe", 0, 0.5f);
	}
	
	void Update(){

	}
	
	void ToggleMe()
	{
		if(Toggle)
		{
			GetComponent<LensFlare>().enabled = true;
			Toggle = !Toggle;
		}
		else
		{
			GetComponent<LensFlare>().enabled = false;
			Toggle = !Toggle;
		}
	}
}
