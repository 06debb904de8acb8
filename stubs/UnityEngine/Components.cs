// Stand-in for the Unity engine's components, assets and services, with only the members that the
// scripts call. There is no physics, rendering, sound or navigation: components hold what the
// scripts set, so that it can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
	}

	public class CharacterJoint : Component
	{
		public bool enableProjection;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class LensFlare : Behaviour { }

	public class Animator : Behaviour
	{
		readonly float[] positionWeights = new float[4], rotationWeights = new float[4];
		readonly Vector3[] positions = new Vector3[4];
		readonly Quaternion[] rotations = new Quaternion[4];
		/// <summary>
		/// Not Unity API: what SetLookAtWeight and SetLookAtPosition were last given.
		/// </summary>
		public float[] lookAtWeights = new float[5];
		public Vector3 lookAtPosition;

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[(int)goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[(int)goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[(int)goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[(int)goal] = goalRotation; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return positionWeights[(int)goal]; }
		public float GetIKRotationWeight(AvatarIKGoal goal) { return rotationWeights[(int)goal]; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return positions[(int)goal]; }
		public Quaternion GetIKRotation(AvatarIKGoal goal) { return rotations[(int)goal]; }

		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
		{
			lookAtWeights = new[] { weight, bodyWeight, headWeight, eyesWeight, clampWeight };
		}

		public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Not Unity API: the clip that PlayOneShot was last given.
		/// </summary>
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	public class AnimationClip : Object { }

	public class AudioClip : Object { }

	public class Texture2D : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv, uv2;
	}

	public class GUIStyle { }

	public class Collision { }

	public struct RaycastHit { }

	public class HideInInspector : Attribute { }

	public enum HideFlags { None = 0, DontSave = 52 }

	public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	/// <summary>
	/// Kept in memory only; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Nothing is drawn; a button returns true once after Host.Click with its text.
	/// </summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Host.clicks.Remove(text); }

		public static void BeginGroup(Rect position, GUIStyle style) { }

		public static void EndGroup() { }

		public static void Box(Rect position, string text, GUIStyle style) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.AI
{
	/// <summary>
	/// No nav mesh: the remaining distance is the straight line to the destination, and the agent
	/// moves only where a caller sets it.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }
	}
}
