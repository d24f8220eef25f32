using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start's scenes as a player does: frames, clicks, touches and keys.</summary>
static class Play
{
	/// <summary>A fresh game, as a new process has it, on the main menu after its first frame.</summary>
	public static void Start(string bike = "GangBike")
	{
		GameControl.PlayerBike = bike;
		GameControl.ActiveTrack = "Track2_1";
		GameControl.GetInstance().ResetGameData();
		GameControl.GetInstance().VolumeOn = true;
		GameGUI.PauseDialog = false;
		GameGUI.isBreaked = false;
		ScoreService.Clear();
		Engine.Start(Scenes.Build);
		Frames(1);
	}

	public static void Load(int scene)
	{
		Engine.LoadScene(scene);
		Frames(1);
	}

	/// <summary>A ride on the chosen bike, after its first frame.</summary>
	public static void Ride(string bike = "GangBike")
	{
		Start(bike);
		Load(2);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	public static Drawn Shown(string content) { return Engine.drawn.FirstOrDefault(d => d.content == content); }

	public static string[] Contents() { return Engine.drawn.Select(d => d.content).ToArray(); }

	/// <summary>Clicks the middle of what was drawn, in the next frame.</summary>
	public static void Click(string content)
	{
		Drawn d = Shown(content);
		Engine.Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		Frames(1);
	}

	/// <summary>Puts a finger down on the middle of what was drawn, for the next frame.</summary>
	public static void Touch(string content)
	{
		Drawn d = Shown(content);
		Engine.Touch(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		Frames(1);
	}

	public static void Release()
	{
		Engine.Release();
		Frames(1);
	}

	public static void Key(KeyCode key)
	{
		Engine.Key(key);
		Frames(1);
	}

	public static GameObject Bike { get { return GameObject.Find(GameControl.PlayerBike); } }

	public static PlayerBike_Script Rider { get { return Bike.GetComponent<PlayerBike_Script>(); } }

	public static GameObject[] Active(string name)
	{
		return Engine.sceneObjects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
	}

	/// <summary>Moves the chosen bike to z, as riding there would, and runs a frame.</summary>
	public static void RideTo(float z)
	{
		Bike.transform.position = new Vector3(Scenes.RoadCentre, 0.5f, z);
		Frames(1);
	}
}
