/*
 * Checks the traffic AI and signal scripts through simulated time. Car builds a car by reflection,
 * setting public fields by name on either AI type: four wheel colliders, six wheel transforms,
 * four light objects left inactive, the waypoints and fixed torque, brake, speed, steer and
 * distance values. Other makes tagged colliders for the triggers. Tests then read rear-wheel
 * torques, light objects, drag and the stop flags, and for the road side and intersection their
 * TrafficState values and lamp objects as the Host clock advances.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : Scene
{
	/// <summary>
	/// A car at the origin facing +z, with its wheels and lights (off) as children, on a route
	/// through the given waypoints (straight ahead if none).
	/// </summary>
	static T Car<T>(params Vector3[] route) where T : MonoBehaviour, new()
	{
		GameObject car = new GameObject("Car");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		T ai = car.AddComponent<T>();
		// GetField finds only public fields; a misspelt or missing name gives null and SetValue
		// then throws a NullReferenceException, so both AI types must expose every name used here.
		void Set(string field, object value) => typeof(T).GetField(field).SetValue(ai, value);
		GameObject Part(string name)
		{
			GameObject part = new GameObject(name);
			part.transform.SetParent(car.transform);
			return part;
		}
		foreach (string n in "WheelFR WheelFL WheelRR WheelRL".Split())
		{
			Set(n, Part(n).AddComponent<WheelCollider>());
		}
		foreach (string n in "WheelFRTransform WheelFLTransform WheelFRTransformS WheelFLTransformS WheelRRTransform WheelRLTransform".Split())
		{
			Set(n, Part(n).transform);
		}
		foreach (string n in "HeadLights BrakeLights BlinkerLeft BlinkerRight".Split())
		{
			GameObject light = Part(n);
			// The lights start inactive, so any that are active later were switched on by the
			// script.
			light.SetActive(false);
			Set(n, light);
		}
		// The default route runs straight ahead along +z, through z = 30 and z = 60.
		route = route.Length > 0 ? route : new[] { new Vector3(0, 0, 30), new Vector3(0, 0, 60) };
		Set("wayPoints", Array.ConvertAll(route, p =>
		{
			Transform point = new GameObject("WayPoint").transform;
			point.position = p;
			return point;
		}));
		// The tests expect these back: 100 as full rear torque, 50 as brake torque, and topSpeed
		// 20 in the drag formula.
		Set("maxTorque", 100f);
		Set("brakeValue", 50f);
		Set("topSpeed", 20f);
		Set("steerValue", 30f);
		Set("PointRemainingDistance", 3f);
		return ai;
	}

	static GameObject Other(string tag)
	{
		GameObject other = new GameObject(tag) { tag = tag };
		other.AddComponent<Collider>();
		return other;
	}

	/// <summary>
	/// Torque and brake torque on the rear wheels.
	/// </summary>
	static float[] Rear(WheelCollider rr, WheelCollider rl)
	{
		return new[] { rr.motorTorque, rl.motorTorque, rr.brakeTorque, rl.brakeTorque };
	}

	[Fact]
	public void CarSetsOffFromRestWithFullTorqueOnTheRearWheels()
	{
		TrafficAIRealistic car = Car<TrafficAIRealistic>();
		Host.Run(0.1f);
		Assert.Equal(new[] { 100f, 100f, 0f, 0f }, Rear(car.WheelRR, car.WheelRL));
		Assert.False(car.BrakeLights.activeSelf);
	}

	[Fact]
	public void RedRoadSideBrakesTheMovingCarByItsSpeed()
	{
		TrafficAIRealistic car = Car<TrafficAIRealistic>();
		// 15 along +z is the speed the drag check uses.
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
		car.trafficStop = true;
		Host.Run(0.1f);
		Assert.True(car.BrakeLights.activeSelf);
		Assert.Equal(0f, car.WheelRR.motorTorque);
		// 4 * (2 * 15 + 20) / (2 * 20)
		Assert.Equal(5f, car.GetComponent<Rigidbody>().drag);
	}

	[Fact]
	public void VehiclesInTheTriggerStopTheCarUntilTheLastLeaves()
	{
		TrafficAIRealistic car = Car<TrafficAIRealistic>();
		GameObject[] others = { Other("Vehicle"), Other("Player"), Other("Untagged") };
		// Triggers come after Start, which zeroes the count.
		Host.Frame(0.02f);
		foreach (GameObject other in others)
		{
			Host.Enter(car.gameObject, other);
		}
		Host.Run(0.1f);
		Assert.Equal(50f, car.WheelRR.brakeTorque);
		// Vehicle and Player were counted, so after one leaves the count is 1 and the car keeps
		// stopping.
		Host.Exit(car.gameObject, others[0]);
		Assert.True(car.stop);
		// The untagged one was never counted.
		Host.Exit(car.gameObject, others[1]);
		Assert.False(car.stop);
		Host.Run(0.1f);
		Assert.Equal(new[] { 100f, 100f, 0f, 0f }, Rear(car.WheelRR, car.WheelRL));
	}

	[Fact]
	public void SharpTurnWithin40UnitsFlashesTheBlinkerOfItsSide()
	{
		Vector3 at30 = new Vector3(0, 0, 30), at50 = new Vector3(0, 0, 50);
		// Each car faces +z at the origin; turning at (0, 0, 30) towards (20, 0, 30) is a
		// 90-degree right turn, towards (10, 0, 60) only about 18 degrees.
		TrafficAIRealistic[] cars =
		{
			Car<TrafficAIRealistic>(at30, new Vector3(20, 0, 30)),
			Car<TrafficAIRealistic>(at30, new Vector3(-20, 0, 30)),
			Car<TrafficAIRealistic>(at30, new Vector3(10, 0, 60)),
			Car<TrafficAIRealistic>(at50, new Vector3(20, 0, 50)),
		};
		string Lit() => string.Join(",", cars.Select(c => (c.BlinkerLeft.activeSelf ? "L" : "") + (c.BlinkerRight.activeSelf ? "R" : "")));
		Host.Frame(0.02f);
		// Right, left, a gentle turn and a turn 50 units away.
		Assert.Equal("R,L,,", Lit());
		// Half a second later no blinker reads lit, so a lit state is not held.
		Host.Run(0.5f);
		Assert.Equal(",,,", Lit());
	}

	[Fact]
	public void OlderCarSetsOffFromRestAndBrakesWhileAnyTriggerIsEntered()
	{
		BackupTrafficAIRealistic car = Car<BackupTrafficAIRealistic>();
		GameObject wall = Other("Untagged");
		// It logs its distance to the waypoint every step.
		Logged(() =>
		{
			Host.Run(0.1f);
			Assert.Equal(new[] { 100f, 100f, 0f, 0f }, Rear(car.WheelRR, car.WheelRL));
			car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
			// Unlike TrafficAIRealistic, which ignores Untagged colliders, this car brakes for an
			// untagged wall.
			Host.Enter(car.gameObject, wall);
			Host.Run(0.1f);
			Assert.True(car.BrakeLights.activeSelf);
			Assert.Equal(0f, car.WheelRR.motorTorque);
			Host.Exit(car.gameObject, wall);
			Host.Run(0.1f);
			Assert.False(car.BrakeLights.activeSelf);
			Assert.Equal(100f, car.WheelRR.motorTorque);
		});
	}

	[Fact]
	public void RoadSideHoldsAVehicleUntilItsNextCheckFindsAllowAll()
	{
		TrafficAIRealistic car = Car<TrafficAIRealistic>();
		GameObject body = Other("Vehicle");
		body.transform.SetParent(car.transform);
		RoadTrafficControl side = Add<RoadTrafficControl>("RoadSide");
		side.gameObject.AddComponent<Collider>();
		Host.Frame(0.02f);
		Host.Enter(side.gameObject, body);
		// Allowed at 1 s, it waits on its brakes for the first check, at 2 s.
		Host.Run(0.98f);
		side.States = RoadTrafficControl.TrafficState.AllowAll;
		Host.Run(0.98f);
		Assert.True(car.trafficStop);
		Assert.Equal(50f, car.WheelRR.brakeTorque);
		// The 0.04 s steps straddle each whole second, so the checks fall just before and just
		// after the road side's once-a-second check.
		Host.Run(0.04f);
		Assert.False(car.trafficStop);
		// Held again and allowed at 2.5 s, it waits for the check at 3 s.
		side.States = RoadTrafficControl.TrafficState.StopAll;
		Host.Enter(side.gameObject, body);
		Host.Run(0.48f);
		side.States = RoadTrafficControl.TrafficState.AllowAll;
		Host.Run(0.48f);
		Assert.True(car.trafficStop);
		Host.Run(0.04f);
		Assert.False(car.trafficStop);
		// Entering while AllowAll does not hold it.
		Host.Enter(side.gameObject, body);
		Assert.False(car.trafficStop);
	}

	[Fact]
	public void IntersectionGivesEachSideItsTurnThroughYellow()
	{
		TrafficIntersectionController control = Add<TrafficIntersectionController>("Intersection");
		RoadTrafficControl[] sides = new RoadTrafficControl[3];
		GameObject[] Lamps(string name) => Enumerable.Range(0, 3).Select(i => new GameObject(name + i)).ToArray();
		// The sides start Empty, so the AllowAll and StopAll read after the first frame were set
		// by the controller.
		control.SignalSwitchingTime = 5;
		control.RedLights = Lamps("Red");
		control.YellowLights = Lamps("Yellow");
		control.GreenLights = Lamps("Green");
		control.RoadSides = Enumerable.Range(0, 3).Select(i =>
		{
			sides[i] = Add<RoadTrafficControl>("RoadSide" + i);
			sides[i].States = RoadTrafficControl.TrafficState.Empty;
			return sides[i].gameObject;
		}).ToArray();
		string States() => string.Join(" ", sides.Select(s => s.States));
		string Lit() => string.Join(" ", Enumerable.Range(0, 3).Select(i =>
			(control.RedLights[i].activeSelf ? "R" : "") + (control.YellowLights[i].activeSelf ? "Y" : "") + (control.GreenLights[i].activeSelf ? "G" : "")));
		Host.Frame(0.02f);
		Assert.Equal("AllowAll StopAll StopAll", States());
		Assert.Equal("Y Y Y", Lit());
		Host.Run(0.9f);
		Assert.Equal("Y Y Y", Lit());
		// Yellow holds through the first second; by 1.02 s side 0 shows green and the others red.
		Host.Run(0.1f);
		Assert.Equal("G R R", Lit());
		Host.Run(3.96f);
		Assert.Equal("AllowAll StopAll StopAll", States());
		// At 5 s it is side 1's turn.
		Host.Run(0.04f);
		Assert.Equal("StopAll AllowAll StopAll", States());
		Assert.Equal("Y Y Y", Lit());
		// After the switch at 5 s, yellow again lasts about a second before side 1 turns green.
		Host.Run(1f);
		Assert.Equal("R G R", Lit());
	}
}
