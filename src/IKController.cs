/*
 * Each IK pass pins both hands at full weight to the position and rotation of the LeftHand and
 * RightHand targets and aims the look-at at Head's position. All three transforms must be
 * assigned.
 */
using UnityEngine;

public class IKController : MonoBehaviour {
	
	
	public Transform LeftHand;
	public Transform RightHand;
	public Transform Head;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnAnimatorIK()
	{
		GetComponent<Animator>().SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
		GetComponent<Animator>().SetIKPosition(AvatarIKGoal.LeftHand,LeftHand.position);
		GetComponent<Animator>().SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
		GetComponent<Animator>().SetIKRotation(AvatarIKGoal.LeftHand,LeftHand.rotation);
		
		GetComponent<Animator>().SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
		GetComponent<Animator>().SetIKPosition(AvatarIKGoal.RightHand,RightHand.position);
		GetComponent<Animator>().SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
		GetComponent<Animator>().SetIKRotation(AvatarIKGoal.RightHand,RightHand.rotation);
		
		// Full body, head and eye weight, with clamp weight 0 so the look-at angle is not limited.
		GetComponent<Animator>().SetLookAtWeight(1,1,1,1,0);
		GetComponent<Animator>().SetLookAtPosition(Head.position);
	}
}
