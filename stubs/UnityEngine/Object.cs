// Stand-in for the Unity engine, which can't be had here: scene objects, components and
// behaviours, with only the members that the scripts call. Nothing is rendered or simulated; the
// Host class plays the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		/// <summary>
		/// Unity's objects compare equal to null once destroyed.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other && this == other; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0f)
		{
			Host.Later(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			obj.Kill();
		}

		internal virtual void Kill()
		{
			destroyed = true;
		}

		/// <summary>
		/// Copies a GameObject with its components and children; Awake and OnEnable run on the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Instantiate casts the original to GameObject here, so a component throws
			// InvalidCastException; Unity accepts a component and returns the matching component
			// on a copy of its GameObject.
			GameObject copy = ((GameObject)(Object)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy);
			return (T)(Object)copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.Active().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy)
			{
				Host.Enable(b);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			if (value)
			{
				Host.Wake(this);
			}
		}

		/// <summary>
		/// Calls the named method on every component of this object that has it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			MonoBehaviour[] receivers = components.OfType<MonoBehaviour>().Where(b => Host.Method(b, methodName) != null).ToArray();
			foreach (MonoBehaviour b in receivers)
			{
				Host.Send(b, methodName);
			}
			if (receivers.Length == 0)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return Host.Active().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag no active object carries gives null here; Unity throws for a tag that is not
			// defined in the project.
			return Host.Active().FirstOrDefault(go => go.tag == tag);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Transform child in transform)
			{
				child.gameObject.Kill();
			}
			transform.SetParent(null);
			components.ForEach(c => c.destroyed = true);
			Host.scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			// MemberwiseClone leaves fields that point into the original hierarchy pointing at the
			// originals; Unity's Instantiate points such references at the matching copies.
			return (Component)MemberwiseClone();
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Schedule(this, methodName, time, repeatRate);
		}

		/// <summary>
		/// Runs the routine up to its first yield now; a WaitForSeconds resumes it that much later.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(this, routine);
		}

		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awake = b.started = false;
			return b;
		}
	}

	/// <summary>
	/// Position and rotation relative to the parent; scale is not kept.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 localEulerAngles
		{
			set { localRotation = Quaternion.Euler(value); }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		/// <summary>
		/// Keeps the world position and rotation, as Unity's SetParent does by default.
		/// </summary>
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return Quaternion.Inverse(rotation) * (p - position);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}
}
