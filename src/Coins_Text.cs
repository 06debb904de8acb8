using UnityEngine;

using UnityEngine.UI;

public class Coins_Text : MonoBehaviour {
	private  Text MyText;
	// Use this for initialization
	void Start () {
		MyText = GetComponent<Text>();
		
		
	}
	// Update is called once per frame 
	void Update () {
		// Pads to three digits, so 7 shows "$007"; a missing key reads 0.
		MyText.text ="$"+ PlayerPrefs.GetInt("Coins").ToString("000");
		
	}
}
