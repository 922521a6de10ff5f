// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Plain C# that lets the game's scripts run; the frame loop
// that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public enum Space { World, Self }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static Object Alive(Object o) { return (object)o == null || o.destroyed ? null : o; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal virtual Object Copy() { return Host.CopyHierarchy((GameObject)this); }

		public static Object Instantiate(Object original) { return original.Copy(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)original.Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj) { if (obj != null) Host.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Host.Kill(obj); }

		// Levels are only ever added, never unloaded, so every object already survives a load.
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		// Returns an array of the asked type, so that it can be cast to GameObject[] and the like.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects.Where(o => o.activeInHierarchy))
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Host.AwakeAll(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.AwakeAll(this);
			return c;
		}

		// Calls the method on every script of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.Step(this, routine); }

		// Calls the method after the given seconds of scaled time.
		public void Invoke(string methodName, float time)
		{
			Host.pending.Add(new Host.Pending { owner = this, at = Time.time + time, frame = Host.frameCount, method = methodName });
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// World position is the parent's plus the local one; rotation is kept as Euler angles.
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position, as the engine does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo) { localEulerAngles += eulers; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}
}
