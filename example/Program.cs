using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Example: the bus level's scene built in code from the game's scripts, and a short scripted drive
/// through both stops and the crossing, played by the stand-in host.
/// </summary>
class Program
{
	static TextWriter Out;
	static Text coins, crashes, clock;
	static Image gauge;
	/// <summary>
	/// Indexed [colour][side]: colour 0 red, 1 yellow, 2 green (see RedLights, YellowLights,
	/// GreenLights below); side 0 North, 1 East.
	/// </summary>
	static GameObject[][] lamps = { new GameObject[2], new GameObject[2], new GameObject[2] };
	static TrafficAIRealistic car;

	static void Main()
	{
		// Out keeps the real console before the redirect; ScriptLog writes through it, so swapping
		// these two lines would make ScriptLog write into itself.
		Out = Console.Out;
		Console.SetOut(new ScriptLog());

		// HUD, cameras and controls.
		GameObject hud = Make("HUD");
		coins = Hud<Coins_Text>(hud, "Coins_Text");
		crashes = Hud<Crash_Text>(hud, "Crash_Text");
		clock = Hud<Timer>(hud, "Timer");
		gauge = Make("Gauge", hud).AddComponent<Image>();
		GameObject animCamera = Make("AnimCamera");
		GameObject carCamera = Make("RCCCamera");
		GameObject controls = Make("ControlsCanvas");
		GameObject particle = Make("CoinsParticle");
		particle.SetActive(false);

		// The bus, its door and its tail.
		GameObject bus = Make("Bus", null, 0, 0, "Player");
		bus.AddComponent<Collider>();
		Rigidbody busBody = bus.AddComponent<Rigidbody>();
		RCCCarControllerV2 controller = bus.AddComponent<RCCCarControllerV2>();
		Animation doorAnim = bus.AddComponent<Animation>();
		AudioSource audio = bus.AddComponent<AudioSource>();
		PlayDoorAnimation doors = bus.AddComponent<PlayDoorAnimation>();
		// Door() reports "open" by the name "DoorOpen", so these names must match it.
		doors.Allclips = new[] { new AnimationClip { name = "DoorOpen" }, new AnimationClip { name = "DoorClose" } };
		doors.BrakeSound = new[] { new AudioClip { name = "Brake" } };
		Make("Target_Enter", bus, 1.5f, 3);
		GameObject tail = Make("Tail", bus, 0, -5);
		tail.AddComponent<Collider>();
		tail.AddComponent<TailTriggerParking>();

		// Boarding stop: two zones, two waiting passengers.
		GameObject boarding = Make("BoardingStop", null, 0, 50);
		TriggerCheckEnter pickUp = boarding.AddComponent<TriggerCheckEnter>();
		GameObject zone1 = Zone(boarding, 0, "FirstParking");
		zone1.AddComponent<FirstTriggerParking>().MyTriggerCheckEnter = pickUp;
		GameObject zone2 = Zone(boarding, 4);
		zone2.AddComponent<SecondTriggerParking>().MyTriggerCheckEnter = pickUp;
		pickUp.pessengers = new PessengerAI[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject p = Make("Passenger" + (i + 1), boarding, 5, 1 + 3 * i);
			p.AddComponent<Collider>();
			pickUp.pessengers[i] = p.AddComponent<PessengerAI>();
			pickUp.pessengers[i].MyTriggerCheckEnter = pickUp;
		}
		pickUp.imageComplete = gauge.gameObject;
		pickUp.ControlsCanvas = controls;
		pickUp.CamTarget = carCamera.AddComponent<RCCCarCamera>();
		pickUp.AnimCamera = animCamera;
		pickUp.RccCamera = carCamera;
		pickUp.coinsParticle = particle;
		pickUp.sprites = new MeshRenderer[0];
		pickUp.CoinsIncAmount = 100;

		// Drop-off stop, shown after the boarding stop: two zones, two passengers to spawn.
		GameObject dropOff = Make("DropOffStop", null, 0, 150);
		TriggerCheckOut drop = dropOff.AddComponent<TriggerCheckOut>();
		GameObject zone3 = Zone(dropOff, 0, "FirstParking2");
		zone3.AddComponent<FirstTriggerParkingout>().MyTriggerCheckOut = drop;
		GameObject zone4 = Zone(dropOff, 4);
		zone4.AddComponent<SecondTriggerParkingOut>().MyTriggerCheckOut = drop;
		GameObject prefabs = Make("Prefabs");
		// The templates sit under an inactive parent so they never run in the scene. A copy is
		// made with no parent and keeps the template's own activeSelf (true), so each spawned
		// passenger is live.
		prefabs.SetActive(false);
		drop.Pessengers_to_instantiate = new GameObject[2];
		drop.TargetOut = new GameObject[2];
		drop.pessengers = new PessengerAIout[2];
		for (int i = 0; i < 2; i++)
		{
			(drop.Pessengers_to_instantiate[i] = Make("Leaving" + (i + 1), prefabs)).AddComponent<PessengerAIout>();
			drop.TargetOut[i] = Make("TargetOut" + (i + 1), dropOff, 6, 1 + 4 * i);
		}
		drop.Instantiate_Rate = 1;
		drop.settingObjects = new[] { Make("Barrier", dropOff, -3, 0) };
		drop.imageComplete = gauge.gameObject;
		drop.ControlsCanvas = controls;
		drop.AnimCamera = animCamera;
		drop.RccCamera = carCamera;
		drop.coinsParticle = particle;
		drop.sprites = new MeshRenderer[0];
		drop.CoinsIncAmount = 150;
		pickUp.Next_Destinaion = dropOff;
		// Hidden until the boarding stop activates its Next_Destinaion when play resumes.
		dropOff.SetActive(false);

		// Crossing: two sides and their lamps, made first so a side checks its car before a switch.
		GameObject[] sides = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			sides[i] = Make(i == 0 ? "North" : "East", null, 8 * i, 92 + 10 * i);
			sides[i].AddComponent<Collider>();
			sides[i].AddComponent<RoadTrafficControl>();
			for (int j = 0; j < 3; j++)
			{
				lamps[j][i] = Make("Lamp" + j, sides[i]);
			}
		}
		TrafficIntersectionController signals = Make("Crossing", null, 0, 100).AddComponent<TrafficIntersectionController>();
		signals.SignalSwitchingTime = 6;
		signals.RoadSides = sides;
		signals.RedLights = lamps[0];
		signals.YellowLights = lamps[1];
		signals.GreenLights = lamps[2];
		GameObject kerb = Make("Kerb", null, 3, 95);

		// The traffic car, heading west on a waypoint loop; its body is the "Vehicle".
		GameObject traffic = Make("TrafficCar", null, 40, 102);
		traffic.transform.forward = new Vector3(-1, 0, 0);
		Rigidbody carBody = traffic.AddComponent<Rigidbody>();
		car = traffic.AddComponent<TrafficAIRealistic>();
		GameObject body = Make("Body", traffic, 0, 0, "Vehicle");
		body.AddComponent<Collider>();
		car.WheelFLTransformS = car.WheelFLTransform = (car.WheelFL = Wheel(traffic, "WheelFL")).transform;
		car.WheelFRTransformS = car.WheelFRTransform = (car.WheelFR = Wheel(traffic, "WheelFR")).transform;
		car.WheelRLTransform = (car.WheelRL = Wheel(traffic, "WheelRL")).transform;
		car.WheelRRTransform = (car.WheelRR = Wheel(traffic, "WheelRR")).transform;
		car.BrakeLights = Make("BrakeLights", traffic);
		car.BlinkerLeft = Make("BlinkerLeft", traffic);
		car.BlinkerRight = Make("BlinkerRight", traffic);
		car.wayPoints = new[] { Make("WP1", null, -40, 102).transform, Make("WP2", null, 0, 140).transform, Make("WP3", null, 60, 102).transform };
		car.PointRemainingDistance = 5;
		car.maxTorque = 400;
		car.brakeValue = 1000;
		car.topSpeed = 20;

		// Longer than the 1 s the stops wait before they find the bus, so they have found it
		// before the first parking.
		Host.Run(1.2f);
		Step("Level loaded");

		Out.WriteLine("\nBoarding stop, CoinsIncAmount " + pickUp.CoinsIncAmount);
		string before = coins.text;
		bus.transform.position = new Vector3(0, 0, 50);
		// Plays BrakeSound[0], whose name the step below prints from the AudioSource.
		doors.AudioPlay(0);
		Park(true, bus, tail, zone1, zone2);
		Host.Run(1f);
		Step("The bus brakes (" + audio.lastPlayed.name + " sound) and parks: the gauge fills");
		Host.Run(1.4f);
		Step("Gauge full: doors " + Door(doorAnim) + ", bus " + busBody.constraints + ", passengers walk in");
		Host.Run(2f);
		Step("Both aboard: doors " + Door(doorAnim));
		Host.Run(3.1f);
		Step("Play resumes; drop-off stop shown " + dropOff.activeSelf);
		Out.WriteLine("Boarding stop: coins {0} -> {1}", before, coins.text);
		Park(false, bus, tail, zone1, zone2);
		Host.Run(1.6f);
		// True once the stop is destroyed, since a destroyed Object compares equal to null.
		Step("The bus drives off; the stop is gone " + (boarding == null));

		Out.WriteLine("\nCrossing, sides switch every " + signals.SignalSwitchingTime + " s");
		bus.transform.position = new Vector3(0, 0, 95);
		Out.WriteLine("\tBus hits Kerb");
		Host.Collide(bus, kerb);
		RunUntil(() => Lamp(1) == "red");
		Step("North green, East red: the bus crosses");
		traffic.transform.position = new Vector3(10, 0, 102);
		carBody.velocity = new Vector3(-8, 0, 0);
		// The car is at x = 10 moving west at 8 m/s as it enters East, which is still red.
		Touch(true, body, sides[1]);
		Host.Run(0.5f);
		Step("The traffic car comes to East at red: held, braking");
		// Stopped by hand so it stands still while it is held.
		carBody.velocity = Vector3.zero;
		RunUntil(() => !car.trafficStop);
		Step("East turns green: the car is freed");
		traffic.transform.position = new Vector3(-4, 0, 102);
		carBody.velocity = new Vector3(-8, 0, 0);
		Touch(false, body, sides[1]);
		Host.Run(0.5f);
		Step("The car drives on");

		Out.WriteLine("\nDrop-off stop, CoinsIncAmount " + drop.CoinsIncAmount);
		before = coins.text;
		bus.transform.position = new Vector3(0, 0, 150);
		Park(true, bus, tail, zone3, zone4);
		Host.Run(2.5f);
		Step("Gauge full: doors " + Door(doorAnim) + ", barrier gone " + (drop.settingObjects[0] == null) + ", first passenger out");
		Host.Run(3.6f);
		// Instantiate_Rate 1 lets out one passenger a second.
		Step("Both out, one a second, at their targets: doors " + Door(doorAnim));
		Out.WriteLine("Drop-off stop: coins {0} -> {1}", before, coins.text);
		Park(false, bus, tail, zone3, zone4);
		Host.Run(1.6f);
		Step("Level done: the bus drives off, the stop is gone " + (dropOff == null));
	}

	// An empty GameObject with a name and tag, at (x, 0, z) under its parent.
	static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent == null ? null : parent.transform);
		// Set after SetParent, which keeps the world position, so x and z are relative to the
		// parent: Passenger1 under BoardingStop (0, 50) at (5, 1) is at world (5, 0, 51).
		go.transform.localPosition = new Vector3(x, 0, z);
		return go;
	}

	static GameObject Zone(GameObject stop, float z, string tag = "Untagged")
	{
		// The zone at z = 0 is the first zone, any other the second.
		GameObject go = Make(z == 0 ? "FirstZone" : "SecondZone", stop, 0, z, tag);
		go.AddComponent<Collider>();
		return go;
	}

	static Text Hud<T>(GameObject hud, string name) where T : MonoBehaviour, new()
	{
		GameObject go = Make(name, hud);
		go.AddComponent<T>();
		return go.AddComponent<Text>();
	}

	static WheelCollider Wheel(GameObject car, string name)
	{
		return Make(name, car).AddComponent<WheelCollider>();
	}

	// Tells the host of a trigger enter or exit that the drive causes.
	static void Touch(bool enter, GameObject a, GameObject b)
	{
		Out.WriteLine("\t{0} {1} {2}", a.name, enter ? "enters" : "leaves", b.name);
		if (enter)
		{
			Host.Enter(a, b);
		}
		else
		{
			Host.Exit(a, b);
		}
	}

	// The bus parks (front in zone 1, then its tail, front in zone 2) or drives off.
	static void Park(bool enter, GameObject bus, GameObject tail, GameObject first, GameObject second)
	{
		// Leaving runs the entry in reverse: the bus leaves zone 2, then the tail leaves zone 1,
		// then the bus leaves zone 1.
		Touch(enter, bus, enter ? first : second);
		Touch(enter, tail, first);
		Touch(enter, bus, enter ? second : first);
	}

	static void RunUntil(Func<bool> done)
	{
		// At most 1000 frames of 0.02 s, 20 s of game time; if the condition never holds, the
		// drive goes on after that without failing.
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Host.Frame(0.02f);
		}
	}

	static string Door(Animation doors)
	{
		return doors.IsPlaying("DoorOpen") ? "open" : "closed";
	}

	static string Lamp(int side)
	{
		// Green is inferred when neither the red nor the yellow lamp is active; the green lamp
		// itself is never read.
		return lamps[0][side].activeSelf ? "red" : lamps[1][side].activeSelf ? "yellow" : "green";
	}

	// Prints the time, the step, the HUD texts, the lamps and the traffic car.
	static void Step(string what)
	{
		Out.WriteLine("{0,6:0.00}s\t{1}", Time.time + Time.deltaTime, what);
		Out.WriteLine("\tHUD {0} {1} timer {2} gauge {3:0.00} | North {4}, East {5} | car {6}, {7:0} m/s, motor {8}, brake {9}",
			coins.text, crashes.text, clock.text, gauge.fillAmount, Lamp(0), Lamp(1), car.trafficStop ? "held" : "free",
			car.GetComponent<Rigidbody>().velocity.magnitude, car.WheelRL.motorTorque, car.WheelRL.brakeTorque);
	}

	// The scripts' Debug.Log lines, indented under the step that caused them.
	class ScriptLog : TextWriter
	{
		public override Encoding Encoding { get { return Out.Encoding; } }

		public override void WriteLine(string line)
		{
			Out.WriteLine("\tlog: " + line);
		}
	}
}
