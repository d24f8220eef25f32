// Stand-in for Unity's engine (UnityEngine), not Unity itself. Engine is what the start calls to do
// the player loop's part: load a scene that the start builds, run frames, deliver input. The other
// classes here are the engine services that the scripts call: Time, Application, Input, Screen,
// PlayerPrefs, Debug, Handheld, Network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Call> invokes = new List<Call>();
		internal static int? pendingLevel;
		static Action<int> buildScene;
		static bool building;
		static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static int scene { get; private set; }
		public static bool quit { get; internal set; }
		/// <summary>What OnGUI drew in the last frame, in drawing order.</summary>
		public static List<Drawn> drawn = new List<Drawn>();

		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		/// <summary>Starts afresh: time 0, no input, PlayerPrefs read from prefsFile when given; then loads scene 0.</summary>
		public static void Start(Action<int> builder, string prefsFile = null)
		{
			buildScene = builder;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Input.keys.Clear();
			GUI.click = null;
			Resources.loaded.Clear();
			PlayerPrefs.Open(prefsFile);
			quit = false;
			LoadScene(0);
		}

		/// <summary>Drops the old scene's objects and builds scene n; its active behaviours then wake.</summary>
		public static void LoadScene(int n)
		{
			objects.ForEach(o => o.inScene = false);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyed.Clear();
			pendingLevel = null;
			scene = n;
			building = true;
			try { buildScene(n); }
			finally { building = false; }
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				Wake(go);
		}

		/// <summary>Takes an object and its children out of the scene: Find doesn't see it and it gets no calls.</summary>
		public static GameObject Prefab(GameObject go)
		{
			RemoveTree(go);
			return go;
		}

		/// <summary>Registers a prefab with Resources.Load.</summary>
		public static void Register(string name, GameObject prefab) { Resources.loaded[name] = Prefab(prefab); }

		public static IEnumerable<GameObject> sceneObjects { get { return objects; } }

		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void Key(KeyCode key) { Input.keys.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
		public static void Steer(float x) { Input.axes["Horizontal"] = x; }

		/// <summary>Puts a finger down at a point given from the top-left, as GUI rects are, or moves the finger that is down.</summary>
		public static void Touch(float x, float y)
		{
			var position = new Vector2(x, Screen.height - y);
			if (Input.touches.Length > 0 && Input.touches[0].phase != TouchPhase.Ended)
				Input.touches[0] = new Touch { position = position, phase = TouchPhase.Moved };
			else
				Input.touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
		}

		public static void Release()
		{
			if (Input.touches.Length > 0)
				Input.touches[0].phase = TouchPhase.Ended;
		}

		/// <summary>One frame of Unity's player loop.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			if (Time.deltaTime > 0)
			{
				Send("FixedUpdate");
				foreach (GameObject go in objects.ToList())
				{
					Rigidbody body = go.GetComponent<Rigidbody>();
					if (body != null && !body.sleeping && go.activeInHierarchy)
						go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
				}
			}
			Send("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.ready())
					Resume(c);
			foreach (Call call in invokes.ToList())
				if (Time.time >= call.at)
				{
					if (call.repeat > 0)
						call.at += call.repeat;
					else
						invokes.Remove(call);
					if (Live(call.owner))
						Send(call.owner, call.method);
				}
			Send("LateUpdate");
			drawn.Clear();
			foreach (MonoBehaviour b in Live())
			{
				GUI.matrix = Matrix4x4.identity;
				GUI.color = Color.white;
				Send(b, "OnGUI");
			}
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (Object o in destroyed)
			{
				if (o is GameObject)
					RemoveTree((GameObject)o);
				else
					((Component)o).gameObject.components.Remove((Component)o);
			}
			destroyed.Clear();
			coroutines.RemoveAll(c => !Live(c.owner));
			GUI.click = null;
			Input.keys.Clear();
			if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended)
				Input.touches = new Touch[0];
			else if (Input.touches.Length > 0)
				Input.touches[0].phase = TouchPhase.Stationary;
			if (pendingLevel != null)
				LoadScene(pendingLevel.Value);
		}

		static void RemoveTree(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				RemoveTree(child.gameObject);
		}

		static bool Live(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b) && b.gameObject.inScene;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Live).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && Live(b))
					Send(b, message);
		}

		/// <summary>Calls a message method, public or not, as Unity does; an IEnumerator it returns runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator)
					b.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		/// <summary>Sends a message to every live behaviour on the object, as Unity does for collisions and triggers.</summary>
		public static void SendMessage(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (Live(b))
					Send(b, message, arg);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>What a script threw is printed, and the game goes on, as in Unity.</summary>
		static void Report(Exception e)
		{
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
		}

		/// <summary>Runs a coroutine to its next yield and decides when it goes on.</summary>
		internal static void Resume(Coroutine c)
		{
			coroutines.Remove(c);
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more || !Live(c.owner))
				return;
			int yielded = frame;
			object wait = c.routine.Current;
			if (wait is WaitForSeconds)
			{
				float until = Time.time + ((WaitForSeconds)wait).seconds;
				c.ready = () => frame > yielded && Time.time >= until;
			}
			else if (wait is WWW)
				c.ready = () => frame > yielded && ((WWW)wait).isDone;
			else
				c.ready = () => frame > yielded;
			coroutines.Add(c);
		}

		/// <summary>Awake for each active behaviour in the object's hierarchy that hasn't had it.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && go.activeInHierarchy)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			foreach (Transform child in go.transform.children.ToList())
				Wake(child.gameObject);
		}

		internal static void StopInactiveCoroutines()
		{
			coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}
	}

	/// <summary>A texture, label, box, button or toggle that OnGUI drew, in screen coordinates.</summary>
	public class Drawn
	{
		public string kind, content;
		public Rect rect;
		public float rotation;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Console.WriteLine("Application.LoadLevel(" + index + ")");
			Engine.pendingLevel = index;
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit()");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>Kept in memory; read from and saved to a file when the start names one.</summary>
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				values[part[0]] = part[1] == "int" ? (object)int.Parse(part[2]) : part[2];
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> all { get { return values; } }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) && values[key] is int ? (int)values[key] : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) && values[key] is string ? (string)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class AsyncOperation { }

	public enum AndroidActivityIndicatorStyle { DontShow, Large, InversedLarge, Small, InversedSmall }

	/// <summary>The device's activity indicator: there is none here, so the calls do nothing.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public struct NetworkPlayer
	{
		/// <summary>This machine's first IPv4 address that isn't loopback, else "0.0.0.0".</summary>
		public string ipAddress
		{
			get
			{
				var found = NetworkInterface.GetAllNetworkInterfaces()
					.SelectMany(n => n.GetIPProperties().UnicastAddresses)
					.Select(a => a.Address)
					.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a));
				return found == null ? "0.0.0.0" : found.ToString();
			}
		}
	}

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
	}
}
