/*
 * Reads commands from standard input one line at a time, splits each into words and lets Run turn
 * them into Engine input calls or into direct acts on the chosen bike. That bike is looked up by
 * the name in GameControl.PlayerBike on every use. The game only advances on "frames N", so a
 * click, key or touch given earlier waits for the next frame to be seen. Malformed commands print
 * the command list, and show and state only read what the last frames left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads scene 0 (built by Scenes), then runs the commands
/// read from standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
	const string Commands = "commands: frames N | click X Y | key NAME | touch X Y | release | tilt X | steer X | speed V | hit NAME | pickup | call OBJECT METHOD [ARG] | show | state";

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// A first argument names the PlayerPrefs file to read and save; without one, PlayerPrefs
		// live only in memory.
		Engine.Start(Scenes.Build, args.Length > 0 ? args[0] : null);
		string line;
		// Engine.quit is checked before each read, so once a script calls Application.Quit no
		// further line is taken.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, and a blank line gives none at all, which the
			// next check skips.
			string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// A missing word throws IndexOutOfRangeException, an unreadable number throws
			// FormatException, and an unknown key name throws ArgumentException from Enum.Parse;
			// each of these only prints the command list, and the loop goes on.
			try
			{
				if (word.Length > 0 && !Run(word))
					Console.WriteLine(Commands);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Commands);
			}
		}
	}

	static bool Run(string[] word)
	{
		// These three need the Rigidbody and BodyCollider that Scenes gives only the ride's bikes,
		// so elsewhere they print a note and return true, which means no command list is printed.
		if ((word[0] == "speed" || word[0] == "hit" || word[0] == "pickup") && Engine.scene != 2)
		{
			Console.WriteLine(word[0] + " works in the ride, scene 2");
			return true;
		}
		switch (word[0])
		{
			case "frames":
				// N of 0 or less runs no frame, and a quit during the run stops the remaining
				// frames.
				for (int i = int.Parse(word[1]); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				return true;
			case "click": Engine.Click(float.Parse(word[1]), float.Parse(word[2])); return true;
			// The name must match a KeyCode member exactly, as in "key Escape".
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1])); return true;
			case "touch": Engine.Touch(float.Parse(word[1]), float.Parse(word[2])); return true;
			case "release": Engine.Release(); return true;
			case "tilt": Engine.Tilt(float.Parse(word[1])); return true;
			case "steer": Engine.Steer(float.Parse(word[1])); return true;
			case "speed": Speed(float.Parse(word[1])); return true;
			case "hit": Hit(word[1]); return true;
			case "pickup": Pickup(); return true;
			// The fourth word, if any, is passed as the method's string argument; otherwise null
			// is passed.
			case "call": Call(word[1], word[2], word.Length > 3 ? word[3] : null); return true;
			case "show": Show(); return true;
			case "state": State(); return true;
		}
		return false;
	}

	/// <summary>
	/// Changing GameControl.PlayerBike changes which object every bike command acts on.
	/// </summary>
	static GameObject Bike() { return GameObject.Find(GameControl.PlayerBike); }

	/// <summary>
	/// Coin_Script counts a coin only for a collider named BodyCollider, so this child is the one
	/// that must touch things.
	/// </summary>
	static Collider Body() { return Bike().transform.Find("BodyCollider").GetComponent<Collider>(); }

	/// <summary>The physics' part: the chosen bike moves at v along z, its rear wheel rolling with it.</summary>
	public static void Speed(float v)
	{
		// Only z gets speed, and Engine.Frame then moves the bike by velocity times deltaTime,
		// e.g. v 10 at 1/60 s per frame moves it about 0.167 per frame.
		Bike().GetComponent<Rigidbody>().velocity = new Vector3(0, 0, v);
		PlayerBike_Script script = Bike().GetComponent<PlayerBike_Script>();
		// rpm is v divided by the wheel's circumference, times 60 seconds: v 10 and radius 0.5
		// give 10·60/(2π·0.5) ≈ 191. Without the script, only the velocity is set.
		if (script != null)
			script.RearWheel.rpm = v * 60 / (2 * (float)Math.PI * script.RearWheel.radius);
	}

	/// <summary>The chosen bike's body collides with the nearest active collider of that name; both sides are told.</summary>
	public static void Hit(string name)
	{
		Collider body = Body();
		// false means the nearest in any direction, behind the bike included.
		Collider other = Nearest(name, false);
		if (other == null)
		{
			Console.WriteLine("no active " + name);
			return;
		}
		Engine.SendMessage(Bike(), "OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { thisCollider = body, otherCollider = other } } });
		Transform hit = other.transform;
		// Climbs to the first ancestor that has a Rigidbody, which is the object Unity tells of a
		// collision: a vehicle's Collider1 leads to CartoonCar, while a RoadCollider, with no such
		// ancestor, stops at its Track root.
		while (hit.parent != null && hit.GetComponent<Rigidbody>() == null)
			hit = hit.parent;
		// The other side gets the same contact with the two colliders swapped.
		Engine.SendMessage(hit.gameObject, "OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { thisCollider = other, otherCollider = body } } });
	}

	/// <summary>The chosen bike rides into the nearest active coin ahead of it.</summary>
	public static void Pickup()
	{
		// Only coins at or beyond the bike's z count, and the prefab itself, named Coin and taken
		// out of the scene, never matches.
		Collider coin = Nearest("Coin(Clone)", true);
		if (coin == null)
		{
			Console.WriteLine("no coin ahead");
			return;
		}
		Vector3 bike = Bike().transform.position;
		// The bike jumps onto the coin's x and z but keeps its own height.
		Bike().transform.position = new Vector3(coin.transform.position.x, bike.y, coin.transform.position.z);
		// Coin_Script then adds one to GameControl.coins and deactivates the coin, so the next
		// pickup finds the one after it.
		Engine.SendMessage(coin.gameObject, "OnTriggerEnter", Body());
	}

	/// <summary>
	/// Filters by exact name, active in the hierarchy and having a Collider, then takes the least
	/// straight-line distance from the bike; ties keep scene order, and nothing found gives null.
	/// </summary>
	static Collider Nearest(string name, bool ahead)
	{
		Vector3 bike = Bike().transform.position;
		return Engine.sceneObjects
			.Where(o => o.name == name && o.activeInHierarchy && o.GetComponent<Collider>() != null && (!ahead || o.transform.position.z >= bike.z))
			.OrderBy(o => (o.transform.position - bike).magnitude)
			.Select(o => o.GetComponent<Collider>())
			.FirstOrDefault();
	}

	/// <summary>Calls a public method of a script on the named object: a coroutine is started as another script
	/// would with StartCoroutine, what any other method returns is printed.</summary>
	static void Call(string objectName, string method, string argument)
	{
		GameObject go = GameObject.Find(objectName);
		// The first behaviour, on the object or below it, whose type has a public method of that
		// name is used.
		MonoBehaviour script = go == null ? null : go.GetComponentsInChildren(typeof(MonoBehaviour)).Cast<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
		if (script == null)
		{
			Console.WriteLine("no script with " + method + " on " + objectName);
			return;
		}
		var m = script.GetType().GetMethod(method);
		// A method with parameters always gets the single string argument.
		object result = m.Invoke(script, m.GetParameters().Length == 0 ? null : new object[] { argument });
		// Started on the script itself, so the coroutine runs during later frames and ends when
		// its owner does; void methods print nothing.
		if (result is IEnumerator)
			script.StartCoroutine((IEnumerator)result);
		else if (m.ReturnType != typeof(void))
			Console.WriteLine(method + ": " + result);
	}

	static void Show()
	{
		// Kind and rect are padded to 8 and 28 columns; a non-zero rotation is appended, such as "
		// rotated 12.5".
		foreach (Drawn d in Engine.drawn)
			Console.WriteLine("{0,-8} {1,-28} {2}{3}", d.kind, d.rect, d.content, d.rotation != 0 ? "  rotated " + d.rotation.ToString("0.#") : "");
	}

	static void State()
	{
		// GetInstance creates the shared instance on first use, so state works before any script
		// has touched it.
		GameControl game = GameControl.GetInstance();
		Console.WriteLine("scene {0}  time {1:0.##}  timeScale {2}  AudioListener.pause {3}", Engine.scene, Time.time, Time.timeScale, AudioListener.pause);
		Console.WriteLine("GameControl: PlayerBike {0}  ActiveTrack {1}  score {2}  coins {3}  Speed {4}  TopSpeed {5}  isBoosted {6}  isCrashed {7}",
			GameControl.PlayerBike, GameControl.ActiveTrack, GameControl.score, GameControl.coins, game.Speed, game.TopSpeed, GameControl.isBoosted, game.isCrashed);
		GameObject bike = Bike();
		// Position, velocity, gear and camera exist only in the ride.
		if (Engine.scene == 2 && bike != null)
		{
			PlayerBike_Script script = bike.GetComponent<PlayerBike_Script>();
			Console.WriteLine("bike {0}: position {1}  velocity {2}  gear {3}", GameControl.PlayerBike, bike.transform.position,
				bike.GetComponent<Rigidbody>().velocity, script == null ? "-" : script.CurrentGear.ToString());
			Console.WriteLine("camera: position {0}", GameObject.Find("Camera").transform.position);
		}
		var active = Engine.sceneObjects.Where(o => o.activeInHierarchy).ToList();
		// These names are the selection plate and the bikes, which Scenes creates in both scene 1
		// and scene 2.
		foreach (GameObject o in active.Where(o => new[] { "plate", "GangBike", "SuperBike", "DirtBike" }.Contains(o.name)))
			Console.WriteLine(Looks(o));
		// StartsWith also catches copies whose names end in "(Clone)".
		Console.WriteLine("road: " + string.Join(", ", active.Where(o => o.name.StartsWith("Track")).Select(o => o.name + " z " + o.transform.position.z)));
		Console.WriteLine("vehicles: " + string.Join(", ", active.Where(o => o.name.StartsWith("Cartoon")).Select(o => o.name + " " + o.transform.position)));
		Console.WriteLine("coins: " + string.Join(", ", active.Where(o => o.name == "Coin(Clone)").Select(o => o.transform.position)));
		// The PlayerPrefs listing comes out sorted by key.
		Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
	}

	/// <summary>A plate or bike as a player sees it: its turn, and a bike's flames, indicators, animations, steering and engine pitch.</summary>
	static string Looks(GameObject o)
	{
		string line = o.name + ": rotation " + o.transform.eulerAngles;
		// Absent boost children are skipped, so a bike without them prints none.
		foreach (Transform boost in new[] { "boostL", "boostR" }.Select(o.transform.Find).Where(t => t != null))
			line += "  " + boost.name + (boost.gameObject.activeSelf ? " on" : " off");
		foreach (Transform indicator in new[] { "IndicatorL", "IndicatorR" }.Select(o.transform.Find).Where(t => t != null))
			line += "  " + indicator.name + " " + Shown(indicator.GetComponent<Renderer>());
		Animation animation = o.GetComponent<Animation>();
		// Only the ride's bikes have an Animation, and those also have the character child read
		// here; nothing played shows as "-".
		if (animation != null)
			line += "  animation " + (animation.played ?? "-") + "  character " + (o.transform.Find("character").GetComponent<Animation>().played ?? "-");
		PlayerBike_Script script = o.GetComponent<PlayerBike_Script>();
		// Steering angle and engine pitch appear only for bikes carrying PlayerBike_Script, i.e.
		// in the ride.
		if (script != null)
			line += string.Format("  steerAngle {0:0.##}  pitch {1:0.##}", script.FrontWheel.steerAngle, o.GetComponent<AudioSource>().pitch);
		return line;
	}

	/// <summary>Whether a renderer is shown, and its _TintColor once one was set.</summary>
	static string Shown(Renderer r)
	{
		string shown = r.enabled ? "shown" : "hidden";
		try
		{
			// A material whose _TintColor was never set throws KeyNotFoundException here, and then
			// only shown or hidden is returned.
			Color c = r.material.GetColor("_TintColor");
			return string.Format("{0} RGBA({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})", shown, c.r, c.g, c.b, c.a);
		}
		catch (KeyNotFoundException)
		{
			return shown;
		}
	}
}
