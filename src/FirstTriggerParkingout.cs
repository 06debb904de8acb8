/*
 * Sets FirstTrigger on the linked TriggerCheckOut while a Player-tagged collider is inside this
 * trigger, and clears it when the player leaves.
 */
using UnityEngine;

public class FirstTriggerParkingout : MonoBehaviour {


	public TriggerCheckOut MyTriggerCheckOut;
	public static bool Tail2=false;
	void Start(){
		Tail2 = false;
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Entry counts only if SecondTrigger is unset and the static Tail2 flag, shared by all
		// instances, is false.
		if(MyTriggerCheckOut.SecondTrigger == false && Tail2 == false)
		{
			if(other.gameObject.tag == "Player")
			{
				MyTriggerCheckOut.FirstTrigger = true;	
			}
		}
	}
	
	void OnTriggerExit (Collider other){              
		if (other.gameObject.tag == "Player")
		{     	
			MyTriggerCheckOut.FirstTrigger = false;		
		}
	} 	
}
