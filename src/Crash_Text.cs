using UnityEngine;
using System.Timers;
using UnityEngine.UI;

public class Crash_Text : MonoBehaviour {

	private  Text MyText;
	// Use this for initialization
	void Start () {
		MyText = GetComponent<Text>();		
	}
	// Update is called once per frame 
	void Update () {
			// Two-digit padding, so a count of 3 shows "x 03".
			MyText.text = "x "+ RCCCarControllerV2.crash_Count .ToString("00");
	}
}
