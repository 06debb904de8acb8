/*
 * Hides its own GameObject t seconds after each time it is enabled.
 */
using UnityEngine;

public class Deactivate : MonoBehaviour {

	public float t;
	void OnEnable () {
		Debug.Log ("hello");
		// Invoke finds DeactivateMe by name, so renaming that method breaks this call.
		Invoke ("DeactivateMe", t);
	}

	public void DeactivateMe() {
		this.gameObject.SetActive (false);
	}
}
