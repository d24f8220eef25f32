// Stand-in for Unity's engine (UnityEngine), not Unity itself: sound, animation and rendering keep
// the values the scripts set and play or draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last played.</summary>
		public string played { get; private set; }

		public bool Play(string animation)
		{
			played = animation;
			return true;
		}

		public bool IsPlaying(string name) { return played == name; }
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { return colors[name]; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
}
