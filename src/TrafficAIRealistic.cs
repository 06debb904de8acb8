/*
 * Drives an AI car around a looping waypoint route with wheel colliders. Update picks a
 * VehicleStates value from the rounded speed, heading angles and the stop flags. FixedUpdate turns
 * that state into torque, drag and steering, and LateUpdate spins and steers the wheel meshes to
 * match. Trigger callbacks count nearby tagged colliders to hold the car with stop. Blinkers flash
 * while a sharp turn is near.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficAIRealistic : MonoBehaviour
{
    /// <summary>
    /// Only the rear colliders receive motor and brake torque; only the front colliders steer.
    /// </summary>
    public WheelCollider WheelFR, WheelFL, WheelRR, WheelRL;
    /// <summary>
    /// The two S transforms are yawed to the steer angle; the other four are spun about x.
    /// </summary>
    public Transform WheelFRTransform, WheelFLTransform, WheelFRTransformS, WheelFLTransformS, WheelRRTransform, WheelRLTransform;
    public GameObject HeadLights, BrakeLights, BlinkerLeft, BlinkerRight;
    /// <summary>
    /// Route driven in a loop; at least one element is required because index 0 is read every
    /// frame.
    /// </summary>
    public Transform[] wayPoints;
    /// <summary>
    /// A waypoint counts as reached within this distance; it also sets the lower edge of the
    /// pre-turn braking window.
    /// </summary>
    public float PointRemainingDistance;
    public float maxTorque;
    public float steerValue;
    public float brakeValue;
    public float topSpeed;

    /// <summary>
    /// stop is driven by the trigger count below; nothing in this class sets trafficStop.
    /// </summary>
    [HideInInspector]
    public bool stop, trafficStop;

    /// <summary>
    /// Rounded to a whole number, so the == 0 and &lt; 5 tests compare integers.
    /// </summary>
    private float currentSpeed;
    /// <summary>
    /// Smoothed steer angle in degrees, carried between frames for the Lerp.
    /// </summary>
    private float steerUsedValue;
    private float steeringFactor;
    /// <summary>
    /// Latch that allows one blink cycle at a time.
    /// </summary>
    private bool blinkerOnce;

    private int wayPointNumber;
    /// <summary>
    /// Number of overlapping Vehicle or Player colliders.
    /// </summary>
    private int noOfVehiclesDetected;

    public bool UseHeadLights;

    /// <summary>
    /// Speeding drives, SpeedClamper coasts, Braking raises drag, and NotSpeeding applies brake
    /// torque; empty is never assigned here.
    /// </summary>
    enum VehicleStates
    {
        Speeding, SpeedClamper, NotSpeeding, Braking, empty
    }
    
    /// <summary>
    /// Written in Update and read in FixedUpdate; it starts as Speeding, the first member.
    /// </summary>
    VehicleStates CurrentState;

    /// <summary>
    /// Initialization of Vairables
    /// </summary>
    void Start()
    {
        noOfVehiclesDetected = 0;
        steeringFactor = 1.0f;
        wayPointNumber = 0;

        // Headlights are only switched on here; if the flag is false, they are left as they are.
        if (UseHeadLights)
        {
            HeadLights.SetActive(true);
        }
    }

    /// <summary>
    /// Vehicle State Updater
    /// </summary>
    void Update()
    {
        // Runs once per frame, while the torque is applied per physics step in FixedUpdate.
        StateController();
    }
    void LateUpdate()
    {
        WheelVisualMovements();
    }

    /// <summary>
    /// calculates vehicle moving direction and initiates state changes
    /// </summary>
    void StateController()
    {
        currentSpeed = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude);
        float Distance = Vector3.Distance(transform.position, wayPoints[wayPointNumber].position);

        // On reaching a waypoint, the index wraps. With 4 waypoints, 3 becomes 0. Nothing else is
        // recomputed this frame, so the last state stands.
        if (Distance < PointRemainingDistance)
        {
            wayPointNumber++;
            wayPointNumber %= wayPoints.Length;
        }
        else
        {

            int currentNode = wayPointNumber % wayPoints.Length;
            // The next node wraps too, so the last waypoint looks ahead to waypoint 0.
            int nextNode = (wayPointNumber + 1) % wayPoints.Length;

            Quaternion NodeRotation = Quaternion.LookRotation(wayPoints[currentNode].position - transform.position, Vector3.up);
            Quaternion AheadNode = Quaternion.LookRotation(wayPoints[nextNode].position - wayPoints[currentNode].position, Vector3.up);

            // NextNodeAngle is how far the heading is off the line to the current waypoint; ahead
            // is how sharply the route turns at that waypoint.
            float NextNodeAngle = Quaternion.Angle(NodeRotation, transform.rotation);
            float ahead = Quaternion.Angle(AheadNode, NodeRotation);

            // Steering wheel angle change smoothly based on direction and Angle
            float steerDirection = transform.InverseTransformPoint(wayPoints[currentNode].position).x;
            // Only the sign of the local x survives beyond 1 unit; a waypoint 3 units to the left
            // gives -3, clamped to -1.
            steerDirection = Mathf.Clamp(steerDirection, -1, 1);

            Transform dummyForwardTrans = wayPoints[currentNode];
            // Transform is a reference type, so this sets the waypoint object's own forward to the
            // car's forward.
            dummyForwardTrans.forward = transform.forward;

            // The x of the next waypoint in that frame tells whether the coming turn is left or
            // right; it is used only for the blinkers.
            float aheadSteerDirection = dummyForwardTrans.InverseTransformPoint(wayPoints[nextNode].position).x;
            aheadSteerDirection = Mathf.Clamp(aheadSteerDirection, -1, 1);

            // Example: NextNodeAngle 45, steerValue 30 and direction -1 give a target of -30; with
            // deltaTime 0.02, one step moves from 0 to -6.
            steerUsedValue = Mathf.Lerp(steerUsedValue, Mathf.Clamp(NextNodeAngle, 0, steerValue) * steerDirection, 10 * Time.deltaTime);

            // when vehicle is stopped
            if (((currentSpeed < 5) ) && !stop && !trafficStop)
            {
                // Below 5 and free to go: a braking car coasts for one frame as SpeedClamper, and
                // otherwise the car drives.
                if (CurrentState == VehicleStates.Braking)
                {
                    CurrentState = VehicleStates.SpeedClamper;
                }
                else if (ahead > 60)
                {
                    CurrentState = VehicleStates.Speeding;
                }
                else
                {
                    CurrentState = VehicleStates.Speeding;
                }
            }
            // Braking before a sharp turn ahead
            else if (((currentSpeed > 5) && ahead > 60 && Distance < 20 && Distance > PointRemainingDistance + 5 && !trafficStop && !stop) || (NextNodeAngle > 60))
            {
                // This branch fires when the car is above 5, the turn ahead is over 60 degrees and
                // it is within 20 of the waypoint but more than PointRemainingDistance+5 from it.
                // It also fires whenever the heading is more than 60 degrees off, even when
                // stopped.
                CurrentState = VehicleStates.Braking;
            }

            // Accelerating up to top speed
            else if (((currentSpeed > 0) && (currentSpeed <= topSpeed) && !stop && !trafficStop) && CurrentState != VehicleStates.Braking)
            {
                // Braking is excluded here, so a braking car stays in Braking until its speed
                // drops below 5.
                CurrentState = VehicleStates.Speeding;

            }
            else if ((currentSpeed > 0) && (currentSpeed > topSpeed) && !stop && !trafficStop)
            {
                // Zero torque is applied at once through VehicleMovements, then NotSpeeding is
                // left for FixedUpdate to add brake torque.
                CurrentState = VehicleStates.SpeedClamper;
                VehicleMovements();
                CurrentState = VehicleStates.NotSpeeding;
            }
            else if ((currentSpeed == 0) && trafficStop)
            {
                // Under a traffic stop, a moving car brakes by drag and a stopped car is held by
                // brake torque.
                CurrentState = VehicleStates.NotSpeeding;
            }
            else if ((currentSpeed > 0) && trafficStop)
            {
                CurrentState = VehicleStates.Braking;
            }
            else if (currentSpeed == 0 && stop)
            {
                // The same handling applies when stop is set by the trigger count.
                CurrentState = VehicleStates.NotSpeeding;
            }
            else if ((currentSpeed > 0) && stop)
            {
                CurrentState = VehicleStates.Braking;
            }
            
            // Change Blinkers direction..........
            if ((aheadSteerDirection < 0) && (Distance < 40) && (ahead > 60))
            {
                // The blinker fires when within 40 of the waypoint before a turn sharper than 60
                // degrees; the side comes from aheadSteerDirection.
                LeftBlinker();
            }
            else if ((aheadSteerDirection > 0) && (Distance < 40) && (ahead > 60))
            {
                RightBlinker();
            }

        }
    }

    

/// <summary>
/// for transforming the vehicle wheels
/// </summary>
    void WheelVisualMovements()
    {

        // The steer meshes take the collider steer angle as yaw.
        WheelFLTransformS.localEulerAngles = new Vector3(0, WheelFL.steerAngle, 0);
        WheelFRTransformS.localEulerAngles = new Vector3(0, WheelFR.steerAngle, 0);
        // Spin rate is the rounded speed × 100 degrees per second, so 10 gives 1000 degrees per
        // second.
        WheelFLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelFRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelRLTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
        WheelRRTransform.Rotate(Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude) * 100 * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Motion of the vehicle
    /// </summary>
    void VehicleMovements()
    {
        if (CurrentState == VehicleStates.Speeding)
        {
            // Rear drive at maxTorque with no brake or drag.
            GetComponent<Rigidbody>().drag = 0.0f;
            WheelRL.motorTorque = maxTorque;
            WheelRR.motorTorque = maxTorque;
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            BrakeLights.SetActive(false);

        }

        else if (CurrentState == VehicleStates.SpeedClamper)
        {
            // The car coasts: no torque, brake or drag, and it keeps steering.
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            GetComponent<Rigidbody>().drag = 0.0f;
            BrakeLights.SetActive(false);

        }
        else if (CurrentState == VehicleStates.Braking)
        {
            // Brake torque is not reset here; slowing comes from drag alone.
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            // Drag grows with speed. With topSpeed 20, speed 0 gives 2, speed 10 gives 4 and speed
            // 20 gives 6.
            GetComponent<Rigidbody>().drag = 4.0f * (2 * currentSpeed + topSpeed) / (2 * topSpeed);
            BrakeLights.SetActive(true);
        }

        else if (CurrentState == VehicleStates.NotSpeeding)
        {
            // Motor torque is not touched here, so it keeps whatever value an earlier state left.
            WheelRL.brakeTorque = brakeValue;
            WheelRR.brakeTorque = brakeValue;
            WheelFL.steerAngle = steerUsedValue * steeringFactor;
            WheelFR.steerAngle = steerUsedValue * steeringFactor;
            GetComponent<Rigidbody>().drag = 0.0f;
            BrakeLights.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Vehicle" || other.tag == "Player")
        {
            // The count is used so that stop is cleared only once every tagged collider has left.
            noOfVehiclesDetected++;
            if (noOfVehiclesDetected > 0)
            {
                stop = true;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Vehicle" || other.tag == "Player")
        {
            noOfVehiclesDetected--;
            if (noOfVehiclesDetected == 0)
            {
                stop = false;
            }
        }
    }
    void LeftBlinker()
    {
        // The latch keeps repeat calls from restarting the blink while one cycle runs.
        if (!blinkerOnce)
        {
            BlinkerLeft.SetActive(true);
            blinkerOnce = true;
            // Invoke calls the method by its name string, so renaming OffBlinker requires changing
            // this string.
            Invoke("OffBlinker", 0.5f);
        }
    }
    void RightBlinker()
    {
        if (!blinkerOnce)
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
        // A re-arm after another 0.5 s makes each blink 0.5 s on and 0.5 s off while the turn
        // condition holds.
        Invoke("OnBlinker", 0.5f);
    }
    void OnBlinker()
    {
        blinkerOnce = false;
    }

    void FixedUpdate()
    {
        VehicleMovements();
    }
    
}
