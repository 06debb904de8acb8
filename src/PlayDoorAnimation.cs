/*
 * Plays the door open and close clips by index on the attached Animation, and plays indexed
 * one-shot sounds on the attached AudioSource.
 */
using UnityEngine;

public class PlayDoorAnimation : MonoBehaviour {
	
	public AudioClip[] BrakeSound;

	public AnimationClip[] Allclips;


	void Start () 
	{
		
	}


	public void Open()
	{
		GetComponent<Animation> ().Play (Allclips [0].name);
	}

	public void Close()
	{
		GetComponent<Animation> ().Play (Allclips [1].name);
	}

	public void AudioPlay(int i)
	{
		GetComponent<AudioSource> ().PlayOneShot (BrakeSound [i]);
	}
}
