// Stand-in for the Unity 4 engine (not Unity): objects, components, transforms and behaviours,
// with only the members that src/ and the example use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// clones the whole hierarchy; fields that point inside the original point inside the clone
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Every field of each component is copied here, private ones included, while Unity's
			// Instantiate copies only serialized fields and leaves the others at their initial
			// values.
			var map = new Dictionary<object, object>();
			GameObject copy = ((GameObject)original).copy(map, null);
			foreach (object o in map.Values)
				if (o is MonoBehaviour) remap(o, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.wake();
			return copy;
		}

		static void remap(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o), m;
					if (v != null && map.TryGetValue(v, out m)) f.SetValue(o, m);
					else if (v is Object[])
					{
						var a = (Object[])((Object[])v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a[i] != null && map.TryGetValue(a[i], out m)) a[i] = (Object)m;
						f.SetValue(o, a);
					}
				}
		}

		/// <summary>
		/// In this stub the object and its components count as destroyed at once, while Unity
		/// destroys them only at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (t > 0f) Host.timers.Add(new Host.Timer { target = obj, time = t });
			else if (obj is GameObject) ((GameObject)obj).kill();
			else if (obj != null) obj.destroyed = true;
		}

		/// <summary>
		/// This stub searches only components, while Unity also finds other object types, such as
		/// GameObject.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : class
		{
			var found = new List<T>();
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T) found.Add(c as T);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			active = value;
			wake();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			wake();
			return c;
		}

		/// <summary>
		/// This stub compares only the exact name, while Unity's Find also accepts a path with '/'
		/// separators.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		// Awake runs once, when a behaviour's object is first active
		internal void wake()
		{
			// This stub sends only Awake, while Unity also calls OnEnable when an object becomes
			// active.
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null && !b.awakeCalled)
				{
					b.awakeCalled = true;
					b.call("Awake");
				}
			}
			foreach (Transform t in transform.children.ToArray()) t.gameObject.wake();
		}

		internal void collect<T>(List<T> found) where T : class
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T) found.Add(c as T);
			foreach (Transform t in transform.children) t.gameObject.collect(found);
		}

		internal GameObject copy(Dictionary<object, object> map, Transform parent)
		{
			var c = new GameObject(parent ? name : name + "(Clone)") { tag = tag, active = active };
			map[this] = c;
			map[transform] = c.transform;
			if (parent) c.transform.parent = parent;
			c.transform.localPosition = transform.localPosition;
			c.transform.localRotation = transform.localRotation;
			foreach (Component k in components)
				if (k != transform)
				{
					Component kc = k.copy();
					kc.gameObject = c;
					c.components.Add(kc);
					map[k] = kc;
				}
			foreach (Transform t in transform.children) t.gameObject.copy(map, c.transform);
			return c;
		}

		internal void kill()
		{
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform t in transform.children) t.gameObject.kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			gameObject.collect(found);
			return found.ToArray();
		}

		// one frame of the engine's own work (animation, navigation, physics)
		internal virtual void tick() { }
		internal virtual Component copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakeCalled, startCalled;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// messages are called by their (private) names, as Unity does
		internal void call(string method)
		{
			MethodInfo m;
			string key = GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
		}

		public void Invoke(string method, float time) { InvokeRepeating(method, time, -1f); }
		public void InvokeRepeating(string method, float time, float repeatRate) { Host.timers.Add(new Host.Timer { target = this, method = method, time = time, rate = repeatRate }); }
		public void CancelInvoke(string method) { Host.timers.RemoveAll(t => t.target == this && t.method == method); }

		internal override Component copy()
		{
			var b = (MonoBehaviour)base.copy();
			b.awakeCalled = b.startCalled = false;
			return b;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		// setting the parent keeps the world pose
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// No scale is applied here, while in Unity the world position also includes the
			// parents' localScale.
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Transform root { get { return up == null ? this : up.root; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}
}
