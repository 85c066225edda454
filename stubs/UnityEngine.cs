// A stand-in for the Unity engine, not the engine: only what src/game.cs calls, kept in memory.
// There is no renderer, no scene and no browser: draws, level loads and URLs are recorded for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour {}
	public class HideInInspector : Attribute {}
	public class AudioSource {}
	// Blank: missing art is a blank placeholder.
	public class Texture2D {}

	public class GameObject
	{
		public bool activeSelf = true;
		public void SetActive(bool value) { activeSelf = value; }
	}

	public class GUIStyle
	{
		public string name = "";
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3();
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	// Translation and scale only; nothing here is drawn rotated.
	public struct Matrix4x4
	{
		public Vector3 position, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Application
	{
		public static int loadedLevel;
		// Set by LoadLevel for the host, which loads the level.
		public static bool levelAsked;
		public static string url;
		public static void LoadLevel(int index) { loadedLevel = index; levelAsked = true; }
		public static void OpenURL(string address) { url = address; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3 { x = 1, y = 1, z = 1 });
		public static int depth;
		// This frame's draws, one line each, in screen pixels.
		public static List<string> drawn = new List<string>();
		// The host's click at a screen point, used up by the button under it.
		public static (float x, float y)? click;

		static Rect Draw(string what, Rect r)
		{
			var m = new Rect(r.x * matrix.scale.x + matrix.position.x, r.y * matrix.scale.y + matrix.position.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			drawn.Add(FormattableString.Invariant($"{what} at {m.x},{m.y} {m.width}x{m.height}"));
			return m;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label \"" + text + "\"", position); }
		public static void DrawTexture(Rect position, Texture2D image) { Draw("texture", position); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var m = Draw("button " + style.name, position);
			if (click is not var (x, y) || x < m.x || x >= m.x + m.width || y < m.y || y >= m.y + m.height)
				return false;
			click = null;
			return true;
		}
	}
}
