/*
 * Works as a traffic gate. In StopAll, a "Vehicle"-tagged collider that enters sets trafficStop on
 * the TrafficAIRealistic at its root, and the gate remembers that vehicle. Exit clears the flag
 * whatever the state. From 2 s after Start, TrafficUpdater runs every second and releases the
 * remembered vehicle while States is AllowAll.
 */
using UnityEngine;

public class RoadTrafficControl : MonoBehaviour {

	public enum TrafficState {StopAll, AllowAll, Empty};
	public TrafficState States;
	
	private GameObject CurrentVehicle;
	
	private bool VehicleDetected;
	
	void Start()
	{
		VehicleDetected = false;
		
		InvokeRepeating("TrafficUpdater", 2, 1);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Vehicle" && States == TrafficState.StopAll)
		{
			other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = true;
			VehicleDetected = true;
			CurrentVehicle = other.gameObject;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Vehicle")
		{
			other.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
		}
	}
	
	void TrafficUpdater()
	{
		if(States == TrafficState.AllowAll && VehicleDetected)
			CurrentVehicle.transform.root.GetComponent<TrafficAIRealistic>().trafficStop = false;
	}
}
