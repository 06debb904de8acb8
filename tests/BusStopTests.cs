/*
 * Drives the bus-stop scripts through simulated time and fed trigger and collision events. Bus
 * builds the tagged bus with its door target, tail trigger, door animation and fill gauge. Stop
 * wires the scene objects both stop kinds share, and Boarding adds a boarding stop with two
 * passengers and its two parking zones. Each test moves the Host clock with Run or Frame and sends
 * Enter, Exit and Collide events, then checks the doors, car control, rigidbody constraints, the
 * Coins pref, the gauge and the static Timer.start flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BusStopTests : Scene
{
	/// <summary>
	/// zone1 and zone2 are the first and second parking triggers, set by Boarding or by the
	/// drop-off test; Arrive and the tail test enter and exit them.
	/// </summary>
	GameObject bus, tail, zone1, zone2, anim, next, coins;
	Animation doors;
	Image gauge;

	/// <summary>
	/// The bus (door target and tail as children), its doors and the objects a stop shows or hides.
	/// </summary>
	void Bus()
	{
		bus = new GameObject("Bus") { tag = "Player" };
		bus.AddComponent<Collider>();
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<RCCCarControllerV2>();
		// With the bus at the origin this target is at (1, 0, 0): the boarding passengers at (3,
		// 0, 0) and (1, 0, 2) are each 2 units from it, and the drop-off test expects its first
		// passenger at x = 1.
		Child("Target_Enter", 1f);
		// The tail sits 5 units behind the bus origin and carries its own collider, so the tail
		// test can enter it into the first zone apart from the bus.
		tail = Child("Tail", -5f);
		tail.AddComponent<Collider>();
		tail.AddComponent<TailTriggerParking>();
		PlayDoorAnimation play = Add<PlayDoorAnimation>("Doors");
		// ComponentTests shows Open playing the first clip and Close the second, so this order is
		// what makes IsPlaying("Open") and IsPlaying("Close") hold.
		play.Allclips = new[] { new AnimationClip { name = "Open" }, new AnimationClip { name = "Close" } };
		doors = play.gameObject.AddComponent<Animation>();
		gauge = Add<Image>("Gauge");
		anim = new GameObject("AnimCamera");
		next = new GameObject("Next");
		coins = new GameObject("CoinsParticle");
	}

	GameObject Child(string name, float x)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(bus.transform);
		go.transform.localPosition = new Vector3(x, 0f, 0f);
		return go;
	}

	static T Zone<T>() where T : MonoBehaviour, new()
	{
		T zone = Add<T>(typeof(T).Name);
		zone.gameObject.AddComponent<Collider>();
		return zone;
	}

	/// <summary>
	/// What both kinds of stop are given in the scene, paying 50 coins.
	/// </summary>
	void Stop(dynamic stop)
	{
		// dynamic lets one helper set same-named fields on TriggerCheckEnter and TriggerCheckOut;
		// a misspelt or missing field fails only at run time, with a binder exception.
		stop.imageComplete = gauge.gameObject;
		stop.AnimCamera = anim;
		stop.RccCamera = new GameObject("RccCamera");
		stop.ControlsCanvas = new GameObject("Controls");
		stop.Next_Destinaion = next;
		stop.coinsParticle = coins;
		stop.sprites = new MeshRenderer[0];
		// With Coins set to 7 beforehand, the tests expect 7 + 50 = 57 once the stop pays.
		stop.CoinsIncAmount = 50;
	}

	TriggerCheckEnter Boarding()
	{
		Bus();
		TriggerCheckEnter stop = Add<TriggerCheckEnter>("Stop");
		Stop(stop);
		// Each waits 2 units from the door.
		stop.pessengers = new[] { Passenger(stop, 3f, 0f), Passenger(stop, 1f, 2f) };
		FirstTriggerParking first = Zone<FirstTriggerParking>();
		first.MyTriggerCheckEnter = stop;
		first.tag = "FirstParking";
		zone1 = first.gameObject;
		SecondTriggerParking second = Zone<SecondTriggerParking>();
		second.MyTriggerCheckEnter = stop;
		zone2 = second.gameObject;
		return stop;
	}

	static PessengerAI Passenger(TriggerCheckEnter stop, float x, float z)
	{
		PessengerAI p = Add<PessengerAI>("Passenger");
		p.gameObject.AddComponent<Collider>();
		p.transform.position = new Vector3(x, 0f, z);
		p.MyTriggerCheckEnter = stop;
		return p;
	}

	/// <summary>
	/// The stop finds the bus after 1 s; then the bus drives into both zones.
	/// </summary>
	void Arrive()
	{
		Host.Run(1f);
		Host.Enter(bus, zone1);
		Host.Enter(bus, zone2);
	}

	[Fact]
	public void BoardingStopTakesPassengersOnThenResumesPlay()
	{
		TriggerCheckEnter stop = Boarding();
		PlayerPrefs.SetInt("Coins", 7);
		RCCCarControllerV2 car = bus.GetComponent<RCCCarControllerV2>();
		Arrive();
		Host.Run(2.5f); // the gauge is full at about 3.3 s
		Assert.True(doors.IsPlaying("Open"));
		Assert.True(anim.activeSelf);
		Assert.False(car.enabled);
		// FreezePosition holds the bus while the doors are open; the check after the cutscene
		// expects None again.
		Assert.Equal(RigidbodyConstraints.FreezePosition, bus.GetComponent<Rigidbody>().constraints);
		Assert.False(Timer.start);
		// At 5 s both passengers are hidden and the doors are closing, but the reward is not paid
		// yet.
		Host.Run(1.5f);
		Assert.All(stop.pessengers, p => Assert.False(p.gameObject.activeSelf));
		Assert.True(doors.IsPlaying("Close"));
		Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
		// At 8 s, past the cutscene's end at about 7.3 s, coins, driving control, the next
		// destination and the timer are all back.
		Host.Run(3f);
		Assert.Equal(57, PlayerPrefs.GetInt("Coins"));
		Assert.True(car.enabled);
		Assert.Equal(RigidbodyConstraints.None, bus.GetComponent<Rigidbody>().constraints);
		Assert.True(next.activeSelf);
		Assert.True(Timer.start);
		Assert.True(stop != null);
		// By 9.5 s the stop object has been destroyed, so it compares equal to null.
		Host.Run(1.5f);
		Assert.True(stop == null);
	}

	[Fact]
	public void LevelTimerStandsStillWhileTheStopCutsceneRuns()
	{
		Boarding();
		Text clock = Add<Text>("Clock");
		clock.gameObject.AddComponent<Timer>();
		Arrive();
		Host.Run(2.5f); // cutscene from about 3.3 s to 7.3 s
		Assert.Equal("3", clock.text);
		// At 7 s, inside the cutscene, the clock still shows the 3 it held when it stopped at
		// about 3.3 s.
		Host.Run(3.5f);
		Assert.Equal("3", clock.text);
		// It resumes at about 7.3 s, so at 9.5 s it has counted 3.3 + 2.2 = 5.5 s and shows "5".
		Host.Run(2.5f);
		Assert.Equal("5", clock.text);
	}

	[Fact]
	public void DropOffStopLetsPassengersOutThenResumesPlay()
	{
		Bus();
		TriggerCheckOut stop = Add<TriggerCheckOut>("Stop");
		Stop(stop);
		GameObject setting = new GameObject("Setting");
		stop.settingObjects = new[] { setting };
		// The templates stay in the scene under their own names; Instantiate names the copies
		// "P0(Clone)" and "P1(Clone)", which is how Find tells them apart.
		stop.Pessengers_to_instantiate = new[] { Add<PessengerAIout>("P0").gameObject, Add<PessengerAIout>("P1").gameObject };
		stop.pessengers = new PessengerAIout[2];
		stop.TargetOut = new[] { new GameObject("Out0"), new GameObject("Out1") };
		// By 5.5 s each copy i must be within 0.01 of TargetOut[i].
		stop.TargetOut[0].transform.position = new Vector3(1f, 0f, 2f);
		stop.TargetOut[1].transform.position = new Vector3(1f, 0f, -2f);
		stop.Instantiate_Rate = 0.5f;
		zone1 = Zone<FirstTriggerParkingout>().gameObject;
		zone1.GetComponent<FirstTriggerParkingout>().MyTriggerCheckOut = stop;
		zone2 = Zone<SecondTriggerParkingOut>().gameObject;
		zone2.GetComponent<SecondTriggerParkingOut>().MyTriggerCheckOut = stop;
		PlayerPrefs.SetInt("Coins", 7);
		RCCCarControllerV2 car = bus.GetComponent<RCCCarControllerV2>();
		Arrive();
		// At 3.5 s the setting objects are gone and the drop-off stop has already paid, unlike the
		// boarding stop, which pays only at the cutscene's end.
		Host.Run(2.5f);
		Assert.True(setting == null);
		Assert.Equal(57, PlayerPrefs.GetInt("Coins"));
		Assert.True(doors.IsPlaying("Open"));
		Assert.False(car.enabled);
		Assert.False(Timer.start);
		// One passenger per Instantiate_Rate, from the bus door.
		Assert.Equal(1f, GameObject.Find("P0(Clone)").transform.position.x, 3);
		Assert.Null(GameObject.Find("P1(Clone)"));
		Host.Run(2f);
		for (int i = 0; i < 2; i++)
		{
			Vector3 at = GameObject.Find("P" + i + "(Clone)").transform.position;
			Assert.True(Vector3.Distance(at, stop.TargetOut[i].transform.position) < 0.01f);
		}
		Assert.True(car.enabled);
		Assert.True(doors.IsPlaying("Close"));
		Assert.True(Timer.start);
		Assert.Equal(57, PlayerPrefs.GetInt("Coins")); // paid once, at the doors
	}

	[Fact]
	public void TailBlocksTheFirstZoneAndLeavingAZoneEmptiesTheGauge()
	{
		TriggerCheckEnter stop = Boarding();
		Host.Run(1f);
		// The tail is entered first, before the bus reaches the first zone, and that keeps
		// FirstTrigger false and the gauge empty a second later.
		Host.Enter(tail, zone1);
		Host.Enter(bus, zone1);
		Host.Enter(bus, zone2);
		Host.Run(1f);
		Assert.False(stop.FirstTrigger);
		Assert.Equal(0f, gauge.fillAmount);
		// Out and in again with the tail clear: the zone arms and the gauge fills.
		Host.Exit(tail, zone1);
		Host.Exit(bus, zone2);
		Host.Exit(bus, zone1);
		Arrive();
		Host.Run(0.5f);
		Assert.True(gauge.fillAmount > 0f);
		// Leaving the second zone shows in SecondTrigger and the gauge only after a frame runs;
		// leaving the first clears FirstTrigger with no frame in between.
		Host.Exit(bus, zone2);
		Host.Frame(0.02f);
		Assert.False(stop.SecondTrigger);
		Assert.Equal(0f, gauge.fillAmount);
		Host.Exit(bus, zone1);
		Assert.False(stop.FirstTrigger);
	}

	[Fact]
	public void CrashTextShowsTheBusCollisionsInTwoDigits()
	{
		// crash_Count is static and outlives the scene, so it is zeroed first; two collisions with
		// the wall then read as "x 02".
		RCCCarControllerV2.crash_Count = 0;
		Text hud = Add<Text>("Crashes");
		hud.gameObject.AddComponent<Crash_Text>();
		Bus();
		GameObject wall = new GameObject("Wall");
		Host.Frame(0.02f);
		Host.Collide(bus, wall);
		Host.Collide(bus, wall);
		Host.Frame(0.02f);
		Assert.Equal("x 02", hud.text);
	}
}
