using UnityEngine;

/// <summary>
/// A passenger waiting at a boarding stop: once Walk is set it walks to the bus door and boards.
/// </summary>
public class PessengerAI : MonoBehaviour {

	public bool Walk;
	public float Speed = 2f;
	public TriggerCheckEnter MyTriggerCheckEnter;
	private Transform Door;

	void Update () {
		if (!Walk)
			return;

		// The bus is found only after the stop starts, so its door is looked up once walking.
		if (Door == null)
			Door = GameObject.Find ("Target_Enter").transform;

		transform.position = Vector3.MoveTowards (transform.position, Door.position, Speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, Door.position) < 0.01f) {
			Walk = false;
			MyTriggerCheckEnter.Count_Pessenger++;
			// On the bus.
			gameObject.SetActive (false);
		}
	}
}
