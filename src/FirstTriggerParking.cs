/*
 * Sets FirstTrigger on the linked TriggerCheckEnter while a Player-tagged collider is inside this
 * trigger, and clears it when the player leaves.
 */
using UnityEngine;

public class FirstTriggerParking : MonoBehaviour {

	public TriggerCheckEnter MyTriggerCheckEnter;
	public static bool Tail=false;
	void Start(){
		Tail = false;
	}

	void OnTriggerEnter (Collider other)
	{
		// Entry counts only if SecondTrigger is unset and the static Tail flag, shared by all
		// instances, is false.
		if(MyTriggerCheckEnter.SecondTrigger == false && Tail == false)
		{
			if(other.gameObject.tag == "Player")
			{
				MyTriggerCheckEnter.FirstTrigger = true;	
			}
		}
	}
	
	void OnTriggerExit (Collider other){              
		if (other.gameObject.tag == "Player")
		{     	
			MyTriggerCheckEnter.FirstTrigger = false;		
		}
	}
	
	
}
