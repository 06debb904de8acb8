/*
 * Drives a wheeled vehicle around a looped list of waypoints. Each physics step StateController
 * reads the rounded speed, advances the waypoint index once it is close enough, and otherwise
 * picks a state from the heading error toward the current waypoint and the bend to the next one.
 * VehicleMovements then applies rear torque, brake torque, drag or front steering for that state.
 * Update only yaws and spins the visible wheels. The stop flag, set by trigger contact, forces
 * holding or braking, and a blinker flashes on one side near sharp bends.
 */
using UnityEngine;

public class BackupTrafficAIRealistic : MonoBehaviour {
	
	enum VehicleStates {Speeding, SpeedClamper, NotSpeeding, Braking, Turning, empty};
	/// <summary>
	/// Written by StateController and read by VehicleMovements; it starts at Speeding, the enum's
	/// zero value.
	/// </summary>
	VehicleStates CurrentState;
	
	public WheelCollider WheelFR;
	public WheelCollider WheelFL;
	public WheelCollider WheelRR;
	public WheelCollider WheelRL;
	
	public Transform WheelFRTransform;
	public Transform WheelFLTransform;
	/// <summary>
	/// The two S transforms only get the steer yaw in WheelVisualMovements, while WheelFRTransform
	/// and WheelFLTransform only get the rolling spin.
	/// </summary>
	public Transform WheelFRTransformS;
	public Transform WheelFLTransformS;
	public Transform WheelRRTransform;
	public Transform WheelRLTransform;
	
	public GameObject HeadLights;
	public GameObject BrakeLights;
	
	public GameObject BlinkerLeft;
	public GameObject BlinkerRight;
	
	public Transform[] wayPoints;

	/// <summary>
	/// A waypoint counts as reached when the distance to it drops below this, in world units.
	/// </summary>
	public float PointRemainingDistance;
	
	public float maxTorque;
	/// <summary>
	/// Caps the steer angle in degrees and also scales the corner speed limit.
	/// </summary>
	public float steerValue;
	public float brakeValue;
	public float topSpeed;

	private float currentSpeed;
	/// <summary>
	/// Kept between steps so the Lerp eases the steering toward its target instead of snapping to
	/// it.
	/// </summary>
	private float steerUsedValue;
	
	private float steeringFactor;
	private int wayPointNumber;
	
	public bool stop;
	
	/// <summary>
	/// Blocks a new blinker cycle until OnBlinker clears it, one second after the flash starts.
	/// </summary>
	private bool blinkerOnce;
	
	void Start ()
	{
		steeringFactor = 1;
		wayPointNumber = 0;
	}
	
	void Update ()
	{
		WheelVisualMovements();
	}
	
	void FixedUpdate()
	{
		// StateController must run first so VehicleMovements acts on this step's state.
		StateController();
		VehicleMovements();
	}
	
	void StateController ()
	{
		// Rounding makes any speed under 0.5 read as 0, which selects the start-from-rest
		// branches.
		currentSpeed = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude);
		float currentDistance = Vector3.Distance(transform.position, wayPoints[wayPointNumber].position);
		Debug.Log(currentDistance);
		
		if(currentDistance < PointRemainingDistance)
		{
			// Wraps to 0 after the last waypoint so the route loops; on this step no new state is
			// chosen and the previous one stays in force.
			wayPointNumber ++;
			wayPointNumber %= wayPoints.Length;
		}
		else
		{
			int p1 = wayPointNumber%wayPoints.Length;
			// The index is already in range, so p1 is the current waypoint and p2 the next one,
			// wrapping at the end.
			int p2 =(wayPointNumber + 1) % wayPoints.Length;
			
			Quaternion lookRotation1 = Quaternion.LookRotation(wayPoints[p1].position - transform.position, Vector3.up);
			Quaternion lookRotation2 = Quaternion.LookRotation(wayPoints[p2].position - wayPoints[p1].position, Vector3.up);
			
			// DeltaAngle is the car's heading error toward the current waypoint;
			// DeltaAngleWayPoint is how sharply the path bends there.
			float DeltaAngle = Quaternion.Angle(lookRotation1, transform.rotation);
			float DeltaAngleWayPoint = Quaternion.Angle(lookRotation2, lookRotation1);
			
			// Uses the difference of the quaternions' y components, with a 0.01 deadband, to get a
			// steer direction of -1, 0 or 1.
			float sign = (lookRotation1.y - transform.rotation.y);
			
			if(sign > 0.01f)
				sign = 1;
			else if(sign < -0.01f)
				sign = -1;
			else
				sign = 0;
			
			// Exactly 60 degrees matches none of the four branches, so the previous state is kept.
			if(DeltaAngle < 60.0f  && DeltaAngleWayPoint < 60.0f)
			{
				if(currentSpeed == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				else if(currentSpeed > 0 && WheelRL.motorTorque == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
			
				else if(currentSpeed > 0 && currentSpeed <= topSpeed && !stop)
				{
					CurrentState = VehicleStates.Turning;
					// At a 0.02 s step the factor is 0.4, closing 40% of the gap each step; for
					// example DeltaAngle 50, steerValue 30 and sign -1 give a target of -30.
					steerUsedValue = Mathf.Lerp (steerUsedValue, Mathf.Clamp(DeltaAngle,0.0f,steerValue) * sign, 20*Time.deltaTime);
				}
				
				else if(currentSpeed > 0 && currentSpeed > topSpeed && !stop)
				{
					// The two inline calls cut the torque and then apply brake torque; the state
					// is left at Turning so the FixedUpdate call steers, and on the next step the
					// zero torque restores Speeding.
					CurrentState = VehicleStates.SpeedClamper;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.NotSpeeding;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.Turning;
					
				}
				
				else if(currentSpeed == 0 && stop)
				{
					CurrentState = VehicleStates.NotSpeeding;
				}
				
				else if(currentSpeed > 0 && stop)
				{
					CurrentState = VehicleStates.Braking;
				}
			}
			else if(DeltaAngle < 60.0f && DeltaAngleWayPoint > 60.0f)
			{
				if(currentSpeed == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && currentDistance < 15 
				        && currentDistance > 12 
				        && !stop)
				{
					CurrentState = VehicleStates.Braking;
				}
				
				else if(currentSpeed > 0 && WheelRL.motorTorque == 0 && currentDistance < 12 && currentDistance > PointRemainingDistance && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > 0 && currentSpeed <= topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && !stop)
				{
					CurrentState = VehicleStates.Turning;
					steerUsedValue = Mathf.Lerp (steerUsedValue, Mathf.Clamp(DeltaAngle,0.0f,steerValue) * sign, 20*Time.deltaTime);
				}
				
				else if(currentSpeed > 0 && currentSpeed > topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && !stop)
				{
					CurrentState = VehicleStates.SpeedClamper;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.NotSpeeding;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.Turning;
					
				}
				
				else if(currentSpeed == 0 && stop)
				{
					CurrentState = VehicleStates.NotSpeeding;
				}
				
				else if(currentSpeed > 0 && stop)
				{
					CurrentState = VehicleStates.Braking;
				}
				
				// Runs whatever state was chosen; sign 0 gives no blinker.
				if(sign > 0 && currentDistance < 25)
					RightBlinker();
				else if(sign < 0 && currentDistance < 25)
					LeftBlinker();
			}
			else if(DeltaAngle > 60.0f && DeltaAngleWayPoint < 60.0f)
			{
				
				if(currentSpeed == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > 0 && WheelRL.motorTorque == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > 0 && currentSpeed <= topSpeed && !stop)
				{
					CurrentState = VehicleStates.Turning;
					steerUsedValue = Mathf.Lerp (steerUsedValue, Mathf.Clamp(DeltaAngle,0.0f,steerValue) * sign, 20*Time.deltaTime);
				}
				
				else if(currentSpeed > 0 && currentSpeed > topSpeed && !stop)
				{
					CurrentState = VehicleStates.SpeedClamper;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.NotSpeeding;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.Turning;
					
				}
				
				else if(currentSpeed == 0 && stop)
				{
					CurrentState = VehicleStates.NotSpeeding;
				}
				
				else if(currentSpeed > 0 && stop)
				{
					CurrentState = VehicleStates.Braking;
				}
				
			}
			else if(DeltaAngle > 60.0f  && DeltaAngleWayPoint > 60.0f)
			{
				if(currentSpeed == 0 && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && currentDistance < 15 
				        && currentDistance > 12 
				        && !stop)
				{
					CurrentState = VehicleStates.Braking;
				}
				
				else if(currentSpeed > 0 && WheelRL.motorTorque == 0 && currentDistance < 12 && currentDistance > PointRemainingDistance && !stop)
				{
					CurrentState = VehicleStates.Speeding;
				}
				
				else if(currentSpeed > 0 && currentSpeed <= topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && !stop)
				{
					CurrentState = VehicleStates.Turning;
					steerUsedValue = Mathf.Lerp (steerUsedValue, Mathf.Clamp(DeltaAngle,0.0f,steerValue) * sign, 20*Time.deltaTime);
				}
				
				else if(currentSpeed > 0 && currentSpeed > topSpeed * (steerValue / (3 * steerValue + DeltaAngle)) 
				        && !stop)
				{
					CurrentState = VehicleStates.SpeedClamper;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.NotSpeeding;
					
					VehicleMovements();
					
					CurrentState = VehicleStates.Turning;
					
				}
				
				else if(currentSpeed == 0 && stop)
				{
					CurrentState = VehicleStates.NotSpeeding;
				}
				
				else if(currentSpeed > 0 && stop)
				{
					CurrentState = VehicleStates.Braking;
				}
				
			}
		}
	}
	
	void VehicleMovements()
	{
		// Only the rear wheels get motor and brake torque, and each state leaves the values it
		// does not set as they were.
		if(CurrentState == VehicleStates.Speeding)
		{
			GetComponent<Rigidbody>().drag = 0;
			WheelRL.motorTorque = maxTorque;
			WheelRR.motorTorque = maxTorque;
			WheelRL.brakeTorque = 0;
			WheelRR.brakeTorque = 0;
			
			BrakeLights.SetActive(false);
		}
		
		else if(CurrentState == VehicleStates.SpeedClamper)
		{
			WheelRL.motorTorque = 0;
			WheelRR.motorTorque = 0;
			
			WheelRL.brakeTorque = 0;
			WheelRR.brakeTorque = 0;
			
			GetComponent<Rigidbody>().drag = 0;
			
			BrakeLights.SetActive(false);
		}
		
		else if(CurrentState == VehicleStates.Braking)
		{
			WheelRL.motorTorque = 0;
			WheelRR.motorTorque = 0;
			// For topSpeed 20 the drag is 2 at rest and 4 at speed 20; the brake torque is left
			// untouched.
			GetComponent<Rigidbody>().drag =4*(currentSpeed+topSpeed)/(2*topSpeed);
			
			BrakeLights.SetActive(true);
		}
		
		else if(CurrentState == VehicleStates.NotSpeeding)
		{
			WheelRL.brakeTorque = brakeValue;
			WheelRR.brakeTorque = brakeValue;
			
			GetComponent<Rigidbody>().drag = 0;
			
			BrakeLights.SetActive(false);
		}
		
		else if(CurrentState == VehicleStates.Turning)
		{
			GetComponent<Rigidbody>().drag = 0;
			// Steering changes only in this state; the other states keep the last angle.
			WheelFL.steerAngle = steerUsedValue * steeringFactor;
			WheelFR.steerAngle = steerUsedValue * steeringFactor;
		}
	}
	
	void WheelVisualMovements()
	{
		WheelFLTransformS.localEulerAngles = new Vector3 (0, WheelFL.steerAngle, 0);
		WheelFRTransformS.localEulerAngles = new Vector3 (0, WheelFR.steerAngle, 0);
		
		// Spins about the local x axis by rounded speed × 100 degrees per second, e.g. 1000°/s at
		// speed 10, whatever the wheel size.
		WheelFLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)*100*Time.deltaTime, 0, 0);
		WheelFRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)*100*Time.deltaTime, 0, 0);
		WheelRLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)*100*Time.deltaTime, 0, 0);
		WheelRRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude)*100*Time.deltaTime, 0, 0);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Any collider sets this, with no tag check, and any exit clears it even if another
		// collider is still inside.
		stop = true;
	}
	
	void OnTriggerExit(Collider other)
	{
		stop = false;
	}
	
	void LeftBlinker()
	{
		if(!blinkerOnce)
		{
			BlinkerLeft.SetActive(true);
			blinkerOnce = true;
			// The light is on for 0.5 s, then OffBlinker turns both off and reopens the gate 0.5 s
			// later, so repeated calls flash at a one-second period.
			Invoke("OffBlinker", 0.5f);
		}
	}
	
	void RightBlinker()
	{
		if(!blinkerOnce)
		{
			BlinkerRight.SetActive(true);
			blinkerOnce = true;
			Invoke("OffBlinker", 0.5f);
		}
	}
	
	void OffBlinker()
	{
		BlinkerLeft.SetActive(false);
		BlinkerRight.SetActive(false);
		
		Invoke("OnBlinker", 0.5f);
	}
	
	void OnBlinker()
	{
		blinkerOnce = false;
	}
	
	void SphereCasting()
	{
		RaycastHit hit;
	}
}
