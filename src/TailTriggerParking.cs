/*
 * Keeps static flags on FirstTriggerParking ("FirstParking" tag) and FirstTriggerParkingout
 * ("FirstParking2" tag) true while a matching collider overlaps this trigger, and false after it
 * leaves.
 */
using UnityEngine;

public class TailTriggerParking : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag =="FirstParking")
		{
			FirstTriggerParking.Tail = true;
		}
		
		if(other.gameObject.tag =="FirstParking2")
		{
			FirstTriggerParkingout.Tail2 = true;
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag =="FirstParking")
		{
			FirstTriggerParking.Tail = false;
		}

		if(other.gameObject.tag =="FirstParking2")
		{
			FirstTriggerParkingout.Tail2 = false;
		}
	}
}
