// Stand-in for the Unity engine: the values, services and components that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion { }

	/// <summary>
	/// This stub's constructor discards its arguments, whereas Unity's Rect keeps its position and
	/// size.
	/// </summary>
	public struct Rect { public Rect(float x, float y, float width, float height) { } }

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp returns a value
		/// without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time { public static float deltaTime, time, timeScale = 1f; }

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 acceleration;
		// keys pressed in this frame
		public static readonly HashSet<KeyCode> keys = new();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Screen { public static int sleepTimeout; }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }

	public static class GUI
	{
		// this frame's labels
		public static readonly List<string> labels = new();
		/// <summary>
		/// This stub keeps only the text and ignores the position, unlike Unity, which draws the
		/// label in that rectangle.
		/// </summary>
		public static void Label(Rect position, string text) => labels.Add(text);
	}

	// kept in a plain file in the working folder
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static readonly Dictionary<string, int> values = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new();

		public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		public static bool quit;
		public static void Quit() => quit = true;
	}

	public class Canvas : Component { }

	public class BoxCollider2D : Component { public Vector2 size = new(1, 1); }

	public class Collision2D { public GameObject gameObject; }

	public class Material { public Vector2 mainTextureOffset; }

	public class Renderer : Component { public Material material = new(); }

	// there are no clips: a sound plays until it is stopped
	public class AudioSource : Component
	{
		bool playing;
		float playAt = float.MaxValue;

		public bool isPlaying => playing || Engine.realTime >= playAt;
		public void Play() => playing = true;
		public void Stop() { playing = false; playAt = float.MaxValue; }
		// counts real time, so it plays while the game is frozen
		public void PlayDelayed(float delay) { Stop(); playAt = Engine.realTime + delay; }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// the scenes that the host registered, by name
		public static readonly Dictionary<string, Action> scenes = new();
		public static string current, next;

		// the scene is swapped in the next frame
		public static void LoadScene(string sceneName) => next = sceneName;
	}
}
