// Stand-in for the third-party car controller and its camera, which can't be had here: nothing is
// driven or filmed; the controller only counts its car's collisions.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public static int crash_Count;

	void OnCollisionEnter (Collision collision)
	{
		crash_Count++;
	}
}

public class RCCCarCamera : MonoBehaviour { }
