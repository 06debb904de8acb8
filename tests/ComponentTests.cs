/*
 * Checks single gameplay and helper scripts. Each test builds the few objects a script needs in
 * the cleared scene and steps the Host clock with Frame or Run so the script's Start and Update
 * run. It then compares fields, component state, logged text or generated meshes against values
 * worked out by hand. At builds turned target transforms, Limb builds jointed ragdoll parts, and
 * Logged captures console output for the nav check.
 */
using System.Linq;
using RALNEVAN.LowPolyCharacterPack;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Scene
{
	[Fact]
	public void CoinsHudPadsToThreeDigits()
	{
		Text text = Add<Text>("Coins");
		text.gameObject.AddComponent<Coins_Text>();
		PlayerPrefs.SetInt("Coins", 7);
		Host.Frame(0.02f);
		// The 7 coins are padded to three digits.
		Assert.Equal("$007", text.text);
	}

	[Fact]
	public void MinimapScalesIconsAndFlipsZ()
	{
		MiniMapScript map = Add<MiniMapScript>("Player");
		map.mapHeight = 100;
		map.transform.position = new Vector3(500f, 0f, 250f);
		map.enemy = new GameObject("Enemy").transform;
		map.enemy.position = new Vector3(100f, 0f, 700f);
		// Player x 500 gives 500 / 1000 * 200 - 5 = 95 and z 250 gives (1 - 0.25) * 100 - 5 = 70;
		// the enemy gives 20 - 5 = 15 and 30 - 5 = 25.
		Host.Frame(0.02f);
		// 200 x 100 px for 1000 x 1000 units, icons 10 px centred.
		Assert.Equal(new[] { 95f, 70f, 15f, 25f }, new[] { map.playerMapX, map.playerMapZ, map.enemyMapX, map.enemyMapZ });
	}

	[Fact]
	public void DeactivateHidesAfterEachEnable()
	{
		// The object starts inactive, so every enable comes from SetActive(true); with t = 1 it is
		// still shown at 0.9 s and hidden by 1.1 s, on both rounds.
		GameObject hint = new GameObject("Hint");
		hint.SetActive(false);
		hint.AddComponent<Deactivate>().t = 1f;
		for (int i = 0; i < 2; i++)
		{
			hint.SetActive(true);
			Host.Run(0.9f);
			Assert.True(hint.activeSelf);
			Host.Run(0.2f);
			Assert.False(hint.activeSelf);
		}
	}

	[Fact]
	public void TicTocTogglesFlareEveryHalfSecond()
	{
		LensFlare flare = Add<LensFlare>("Lamp");
		flare.gameObject.AddComponent<TicToc>();
		Host.Frame(0.02f);
		Assert.False(flare.enabled);
		// The checks at 0.02, 0.4, 0.9 and 1.4 s fall between the half-second toggles, so they
		// don't depend on exactly when a toggle lands.
		Host.Run(0.38f);
		Assert.False(flare.enabled);
		Host.Run(0.5f);
		Assert.True(flare.enabled);
		Host.Run(0.5f);
		Assert.False(flare.enabled);
	}

	[Fact]
	public void DoorsPlayTheirClipsAndBrakeSounds()
	{
		PlayDoorAnimation doors = Add<PlayDoorAnimation>("Bus");
		Animation anim = doors.gameObject.AddComponent<Animation>();
		AudioSource audio = doors.gameObject.AddComponent<AudioSource>();
		doors.Allclips = new[] { new AnimationClip { name = "DoorOpen" }, new AnimationClip { name = "DoorClose" } };
		doors.BrakeSound = new[] { new AudioClip(), new AudioClip() };
		// Open and Close pick the clips by position, and AudioPlay(1) plays BrakeSound[1] through
		// the object's AudioSource, read back through lastPlayed.
		doors.Open();
		Assert.True(anim.IsPlaying("DoorOpen"));
		doors.Close();
		Assert.True(anim.IsPlaying("DoorClose"));
		doors.AudioPlay(1);
		Assert.Same(doors.BrakeSound[1], audio.lastPlayed);
	}

	static Transform At(Vector3 position, float yaw)
	{
		Transform t = new GameObject("Target").transform;
		t.position = position;
		t.rotation = Quaternion.Euler(0f, yaw, 0f);
		return t;
	}

	[Fact]
	public void IKSetsHandGoalsAndLookAt()
	{
		IKController ik = Add<IKController>("Driver");
		Animator animator = ik.gameObject.AddComponent<Animator>();
		// The hands are turned plus and minus 30 degrees, so the rotation checks compare
		// non-identity values.
		ik.LeftHand = At(new Vector3(-1f, 1f, 0f), 30f);
		ik.RightHand = At(new Vector3(1f, 1f, 0f), -30f);
		ik.Head = At(new Vector3(0f, 2f, 5f), 0f);
		Host.Frame(0.02f);
		foreach ((AvatarIKGoal goal, Transform hand) in new[] { (AvatarIKGoal.LeftHand, ik.LeftHand), (AvatarIKGoal.RightHand, ik.RightHand) })
		{
			Assert.Equal(hand.position, animator.GetIKPosition(goal));
			Assert.Equal(hand.rotation, animator.GetIKRotation(goal));
			Assert.Equal(1f, animator.GetIKPositionWeight(goal));
			Assert.Equal(1f, animator.GetIKRotationWeight(goal));
		}
		Assert.Equal(ik.Head.position, animator.lookAtPosition);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 0f }, animator.lookAtWeights);
	}

	[Fact]
	public void NavChasesTargetAndLogsStopWithinTwoUnits()
	{
		nav chaser = Add<nav>("Enemy");
		NavMeshAgent agent = chaser.gameObject.AddComponent<NavMeshAgent>();
		chaser.target = new GameObject("Bus");
		// The target is 2.5 units from the chaser, outside the two-unit range, so nothing is
		// logged; at 1.5 units "stop" is logged, and the destination follows the target both
		// times.
		chaser.target.transform.position = new Vector3(0f, 0f, 2.5f);
		Assert.DoesNotContain("stop", Logged(() => Host.Frame(0.02f)));
		Assert.Equal(chaser.target.transform.position, agent.destination);
		chaser.target.transform.position = new Vector3(1.5f, 0f, 0f);
		Assert.Contains("stop", Logged(() => Host.Frame(0.02f)));
		Assert.Equal(chaser.target.transform.position, agent.destination);
	}

	[Fact]
	public void RotatorSpinsDegreesPerSecond()
	{
		Rotator rotator = Add<Rotator>("Coin");
		// At 90 degrees per second for 1 s, forward turns from +z to +x, giving (1, 0, 0).
		rotator.rotationVector = new Vector3(0f, 90f, 0f);
		Host.Run(1f);
		Vector3 forward = rotator.transform.forward;
		Assert.Equal(1f, forward.x, 3);
		Assert.Equal(0f, forward.z, 3);
	}

	static Rigidbody Limb(GameObject limb, Transform parent, float mass)
	{
		limb.transform.SetParent(parent);
		limb.AddComponent<CharacterJoint>();
		Rigidbody body = limb.AddComponent<Rigidbody>();
		body.mass = mass;
		return body;
	}

	[Fact]
	public void RagdollConfiguresWholeHierarchy()
	{
		RagdollConfigurator ragdoll = Add<RagdollConfigurator>("Ragdoll");
		// The ragdoll object itself is the hips; the multiplier 2 turns masses 1, 3 and 0.5 into
		// 2, 6 and 1, down through the hierarchy.
		ragdoll.massMultiplier = 2f;
		Rigidbody hips = Limb(ragdoll.gameObject, null, 1f);
		Rigidbody arm = Limb(new GameObject("Arm"), hips.transform, 3f);
		Rigidbody hand = Limb(new GameObject("Hand"), arm.transform, 0.5f);
		Host.Frame(0.02f);
		Assert.Equal(new[] { 2f, 6f, 1f }, new[] { hips.mass, arm.mass, hand.mass });
		Assert.All(new[] { hips, arm, hand }, b => Assert.True(b.GetComponent<CharacterJoint>().enableProjection));
	}

	[Fact]
	public void QuadsSplitCacheAndCleanup()
	{
		// The mesh cache outlives the scene, so it is cleared first; 100 x 200 = 20000 quads come
		// back as two meshes of 10833 and 9167 quads with 4 vertices each.
		RALNEVANQuads.Cleanup();
		int[] vertices = RALNEVANQuads.GetMeshes(100, 200).Select(m => m.vertices.Length).ToArray();
		Assert.Equal(new[] { 10833 * 4, 9167 * 4 }, vertices);
		Mesh[] grid = RALNEVANQuads.GetMeshes(4, 8);
		// 4 x 8 and 8 x 4 return the same cached array, so the order of the sizes doesn't matter;
		// after Cleanup the old mesh is destroyed and a new one is built.
		Assert.Same(grid, RALNEVANQuads.GetMeshes(8, 4));
		Mesh old = grid[0];
		RALNEVANQuads.Cleanup();
		Mesh[] fresh = RALNEVANQuads.GetMeshes(8, 4);
		Assert.NotSame(old, fresh[0]);
		Assert.True(old == null);
		Assert.True(fresh[0] != null);
	}
}
