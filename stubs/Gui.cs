// Stand-in for Unity's engine (UnityEngine), not Unity itself: immediate-mode GUI. Nothing is
// rendered; each control is recorded in Engine.drawn with its screen rect, and a click that the
// start delivered goes to the first button or toggle drawn under it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		internal static Vector2? click;
		static Stack<Vector2> groups = new Stack<Vector2>();
		public static Color color;
		public static Matrix4x4 matrix;

		static Rect Record(string kind, Rect position, string content)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			var rect = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			Engine.drawn.Add(new Drawn { kind = kind, rect = rect, content = content, rotation = matrix.rotation });
			return rect;
		}

		static string Face(string text, GUIStyle style)
		{
			return text != string.Empty || style.normal.background == null ? text : style.normal.background.name;
		}

		static bool Clicked(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, image == null ? null : image.name);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			// This stub ignores scale mode, alpha blending and aspect, which Unity uses to fit the
			// image.
			DrawTexture(position, image);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }

		public static void Box(Rect position, string text, GUIStyle style) { Record("box", position, Face(text, style)); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Clicked(Record("button", position, Face(text, style)));
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return Clicked(Record("toggle", position, Face(text, style))) ? !value : value;
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
		}

		public static void EndGroup() { groups.Pop(); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			// This stub ignores the pivot and only adds up angles, unlike Unity, which rotates
			// GUI.matrix about the point.
			GUI.matrix.rotation += angle;
		}
	}
}
