/*
 * Mirrors whether a "Player"-tagged collider is inside this trigger into SecondTrigger on the
 * linked TriggerCheckOut, logging each entrant's name.
 */
using UnityEngine;

public class SecondTriggerParkingOut : MonoBehaviour {

	public TriggerCheckOut MyTriggerCheckOut;
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.gameObject.name);
		
		if(other.gameObject.tag == "Player")
		{
			MyTriggerCheckOut.SecondTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			MyTriggerCheckOut.SecondTrigger = false;
		}
	}
}
