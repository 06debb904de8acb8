using UnityEngine;

/// <summary>
/// A passenger getting off at a drop-off stop: once Walk is set it walks to Target2.
/// </summary>
public class PessengerAIout : MonoBehaviour {

	public Transform Target2;
	public bool Walk;
	public float Speed = 2f;

	void Update () {
		if (!Walk)
			return;

		transform.position = Vector3.MoveTowards (transform.position, Target2.position, Speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, Target2.position) < 0.01f) {
			Walk = false;
			// TriggerCheckOut resumes play once every spawned passenger has arrived.
			TriggerCheckOut.MyCount++;
		}
	}
}
