// Stand-in for Unity's engine (UnityEngine), not Unity itself: objects, components, the transform
// hierarchy and behaviours. They keep state and pass calls on to Engine, which runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Copies the whole hierarchy with its components; references inside it point at the copy's parts.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			Engine.Wake(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name);
			clone.activeSelf = source.activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Func<object, object> remap = v => v is Object && map.ContainsKey((Object)v) ? map[(Object)v] : v;
			// The walk up the type chain stops before MonoBehaviour, Behaviour and Component, so
			// the enabled field is never copied and a copy of a disabled behaviour starts enabled,
			// whereas Unity's Instantiate keeps the flag.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// Only public fields are taken here; Unity's Instantiate also copies private
				// fields marked [SerializeField].
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					// Values are copied by reference, and only Object[] arrays are cloned with
					// their items remapped to the copy's parts; a List or an int[] stays shared
					// between original and copy, where Unity's Instantiate gives the copy its own.
					object value = remap(f.GetValue(from));
					if (value is Object[])
					{
						Array items = (Array)((Array)value).Clone();
						for (int i = 0; i < items.Length; i++)
							items.SetValue(remap(items.GetValue(i)), i);
						value = items;
					}
					f.SetValue(to, value);
				}
			}
		}

		/// <summary>Removes a component or an object at the end of the frame; null does nothing.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroyed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		/// <summary>Prefabs and the objects of an old scene are outside it.</summary>
		internal bool inScene = true;
		public Transform transform;
		public bool activeSelf { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Engine.Wake(this);
			else
				Engine.StopInactiveCoroutines();
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Adds the component, with the components that its [RequireComponent] names; public GUIStyle fields start as new styles.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null)
					AddComponent(r.m_Type);
			Component c = Attach((Component)Activator.CreateInstance(type));
			foreach (FieldInfo f in type.GetFields())
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
					f.SetValue(c, new GUIStyle());
			Engine.Wake(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			if (activeInHierarchy)
			{
				found.AddRange(components.Where(c => type.IsInstanceOfType(c)));
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren(type));
			}
			return found.ToArray();
		}

		/// <summary>An active object in the scene by name, or by a path "A/B" from an object named A.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != path[0] || !go.activeInHierarchy)
					continue;
				Transform t = path.Length == 1 ? go.transform : go.transform.Find(path[1]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public enum Space { World, Self }

	/// <summary>Position and rotation kept local to the parent; the world values are derived.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}

		public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(eulers.x, eulers.y, eulers.z, relativeTo); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		/// <summary>A child by name or by a path "A/B", active or not.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs at once to the first yield; Engine resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Resume(c);
			return c;
		}

		/// <summary>Calls the named method; one that returns an IEnumerator is run as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return result is IEnumerator ? StartCoroutine((IEnumerator)result) : null;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Func<bool> ready;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The prefab registered under the name, else a blank texture of that name.</summary>
		public static Object Load(string path)
		{
			Object found;
			// Unity's Resources.Load returns null for a path with no asset; here a missing path
			// creates a Texture2D of that name and stores it, so every later load of that path
			// returns the same texture.
			if (!loaded.TryGetValue(path, out found))
				loaded[path] = found = new Texture2D { name = path };
			return found;
		}
	}
}
