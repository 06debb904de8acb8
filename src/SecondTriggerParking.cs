/*
 * Mirrors whether a "Player"-tagged collider is inside this trigger into SecondTrigger on the
 * linked TriggerCheckEnter, logging every entering object's name.
 */
using UnityEngine;

public class SecondTriggerParking : MonoBehaviour {
	
	public TriggerCheckEnter MyTriggerCheckEnter;

	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.gameObject.name);
		
		if(other.gameObject.tag == "Player")
		{
			MyTriggerCheckEnter.SecondTrigger = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			MyTriggerCheckEnter.SecondTrigger = false;
		}
	}
}
