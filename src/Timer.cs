using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// The level clock; the stops set start false during their cutscenes to pause it.
/// </summary>
public class Timer : MonoBehaviour {

	public static bool start;
	private Text MyText;
	private float time;

	void Start () {
		// Statics outlive scene loads, so each level starts the clock again.
		start = true;
		MyText = GetComponent<Text>();
	}

	void Update () {
		if (start)
			time += Time.deltaTime;

		// Whole seconds only.
		MyText.text = Mathf.FloorToInt(time).ToString();
	}
}
