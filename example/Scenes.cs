/*
 * Builds each scene's objects by the names, child paths and fields the scripts look for. Build
 * picks the scene from the index that Engine.LoadScene passes. Prefabs such as the coin, vehicles
 * and ragdolls are created and then pulled out of the scene with Engine.Prefab or Register, so
 * they are never found by name and only serve as templates. In the ride, those templates are built
 * before the bikes because each bike's script holds their transforms, and the camera comes last
 * because it targets a bike found by name.
 */
using UnityEngine;

/// <summary>
/// Builds the three scenes and the prefabs with what the scripts look up in them, as the editor
/// would have saved them: names, paths, components and inspector values. Art, sound and animation
/// are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>The x of every road piece's RoadCollider: the centre lane of the scripts.</summary>
	public const float RoadCentre = -24.27289f;

	/// <summary>
	/// Any index other than 0 or 1 builds the ride.
	/// </summary>
	public static void Build(int scene)
	{
		if (scene == 0)
			Menu();
		else if (scene == 1)
			Selection();
		else
			Ride();
	}

	static void Menu()
	{
		new GameObject("MainMenu").AddComponent<MainMenuScript>();
		Loading loading = new GameObject("Loading").AddComponent<Loading>();
		// GUI records a texture by its name, so these names are what show prints for the loading
		// screen.
		loading.progressBarEmpty = new Texture2D { name = "progressBarEmpty" };
		loading.loadingtexture = new Texture2D { name = "loadingtexture" };
		loading.progressBarFull = new Texture2D { name = "progressBarFull" };
		new GameObject("GangBike").AddComponent<rotate>();
	}

	static void Selection()
	{
		// A bare object whose rotation state prints.
		new GameObject("plate");
		SelectionMenuScript menu = new GameObject("SelectionMenu").AddComponent<SelectionMenuScript>();
		menu.GangBike = DisplayBike("GangBike");
		menu.SuperBike = DisplayBike("SuperBike");
		menu.DirtBike = DisplayBike("DirtBike");
		// Only GangBike is active at first in the selection scene.
		menu.SuperBike.SetActive(false);
		menu.DirtBike.SetActive(false);
	}

	static GameObject DisplayBike(string name)
	{
		var bike = new GameObject(name);
		bikeFlame flame = bike.AddComponent<bikeFlame>();
		flame.boostL = Child(bike, "boostL");
		flame.boostR = Child(bike, "boostR");
		flame.Indicators = Indicators(bike);
		return bike;
	}

	static void Ride()
	{
		// Six road pieces, each with the path Track/Colliders/RoadCollider, all centred on
		// RoadCentre.
		foreach (string track in new[] { "Track2_1", "Track2_2", "Track3_1", "Track3_2", "Track4_1", "Track4_2" })
		{
			GameObject road = Child(Child(new GameObject(track), "Colliders"), "RoadCollider");
			road.transform.localPosition = new Vector3(RoadCentre, 0, 0);
			BoxCollider box = road.AddComponent<BoxCollider>();
			box.size = new Vector3(30, 1, 2400);
			// With centre z 1200 and length 2400, the box spans z 0 to 2400 from its piece's
			// origin; with centre y -0.5 and height 1, its top lies at y 0.
			box.center = new Vector3(0, -0.5f, 1200);
		}
		GameObject coin = new GameObject("Coin");
		coin.AddComponent<BoxCollider>().isTrigger = true;
		coin.AddComponent<Coin_Script>();
		// The coin exists only as a template; bikes get its transform below.
		Engine.Prefab(coin);
		// The sizes are the Collider1 boxes: car 2×1.5×4, cab 2×2×4.5, bus 3×4×10.
		Transform car = Vehicle<Car1AI_Script>("CartoonCar", new Vector3(2, 1.5f, 4));
		Transform cab = Vehicle<Car2AI_Script>("CartoonCab", new Vector3(2, 2, 4.5f));
		Transform bus = Vehicle<BusAI_Script>("CartoonBus", new Vector3(3, 4, 10));
		Engine.Register("OutLawBikerRagdoll", Ragdoll("OutLawBikerRagdoll", "outlawbiker_character_Hips"));
		Engine.Register("SuperRiderRagdoll", Ragdoll("SuperRiderRagdoll", "skeleton_Biker_Character_Reference/skeleton_Biker_Character_Hips"));
		Engine.Register("CowboyRagdoll", Ragdoll("CowboyRagdoll", "cowboy_character_Reference/cowboy_character_Hips"));
		foreach (string name in new[] { "GangBike", "SuperBike", "DirtBike" })
		{
			var bike = new GameObject(name);
			// All three bikes start at the road centre, 0.5 up, at z 0.
			bike.transform.position = new Vector3(RoadCentre, 0.5f, 0);
			bike.AddComponent<Rigidbody>();
			bike.AddComponent<AudioSource>();
			bike.AddComponent<Animation>();
			Child(bike, "character").AddComponent<Animation>();
			Child(bike, "BodyCollider").AddComponent<BoxCollider>().size = new Vector3(1, 1.5f, 2);
			PlayerBike_Script script = bike.AddComponent<PlayerBike_Script>();
			script.FrontWheel = Child(bike, "FrontWheel").AddComponent<WheelCollider>();
			script.RearWheel = Child(bike, "RearWheel").AddComponent<WheelCollider>();
			// Six gears, from 4.31 in first down to 0.93 in sixth.
			script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
			script.Indicators = Indicators(bike);
			script.boostL = Child(bike, "boostL");
			script.boostR = Child(bike, "boostR");
			script.Coin = coin.transform;
			script.CartoonCar = car;
			script.CartoonCab = cab;
			script.CartoonBus = bus;
		}
		var camera = new GameObject("Camera");
		camera.transform.position = new Vector3(RoadCentre, 5, -10);
		// The target is whichever bike GameControl.PlayerBike names when the ride is built;
		// changing it later leaves the camera on the old one.
		camera.AddComponent<CameraSmoothFollow>().target = GameObject.Find(GameControl.PlayerBike).transform;
		new GameObject("GameGUI").AddComponent<GameGUI>();
	}

	/// <summary>
	/// The constraint lets the car and cab scripts, which derive from BusAI_Script, share the wheel
	/// fields set here.
	/// </summary>
	static Transform Vehicle<T>(string name, Vector3 size) where T : BusAI_Script
	{
		var vehicle = new GameObject(name);
		vehicle.AddComponent<Rigidbody>();
		T script = vehicle.AddComponent<T>();
		script.FrontLeftWheel = Child(vehicle, "FrontLeftWheel").AddComponent<WheelCollider>();
		script.FrontRightWheel = Child(vehicle, "FrontRightWheel").AddComponent<WheelCollider>();
		Child(vehicle, "Collider1").AddComponent<BoxCollider>().size = size;
		return Engine.Prefab(vehicle).transform;
	}

	static GameObject Ragdoll(string name, string hips)
	{
		var ragdoll = new GameObject(name);
		GameObject part = ragdoll;
		// Each slash-separated name becomes a child of the one before, so "a/b" gives ragdoll/a/b,
		// and only the last one gets the Rigidbody.
		foreach (string child in hips.Split('/'))
			part = Child(part, child);
		part.AddComponent<Rigidbody>();
		return ragdoll;
	}

	static Transform[] Indicators(GameObject bike)
	{
		GameObject left = Child(bike, "IndicatorL"), right = Child(bike, "IndicatorR");
		left.AddComponent<Renderer>();
		right.AddComponent<Renderer>();
		// Left comes first, then right.
		return new[] { left.transform, right.transform };
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		// A zero local position puts every child exactly at its parent.
		child.transform.localPosition = Vector3.zero;
		return child;
	}
}
