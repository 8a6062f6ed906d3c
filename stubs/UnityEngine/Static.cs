// Stand-in for the game engine's static services: time, saved preferences, scenes, screen, input, the
// immediate-mode GUI and the log. Engine.cs feeds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		/// <summary>
		/// Equals deltaTime here; Unity smooths smoothDeltaTime over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	// Kept in a file in the working directory, so values outlive the program.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;
		public static Dictionary<string, int> all {
			get {
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}
		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static int GetInt(string key) { int v; return all.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void Save() { File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll() { all.Clear(); }
	}

	public static class Application {
		public static bool runInBackground;
		public static int loadedLevel { get { return Engine.loaded; } }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { Engine.pending = Engine.scenes.FindIndex(s => s.Key == name); }
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		/// <summary>
		/// Only logs the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open url: " + url); }
	}

	public static class Screen {
		public static bool fullScreen;
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { W, A, S, D, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
	}

	// Draws nothing: records each button and label of the frame, and a button reports the host's click.
	public static class GUI {
		public static GUISkin skin;
		public static Color backgroundColor;
		/// <summary>
		/// The rect is ignored: a button reports a click by its text or texture name, not by where
		/// the pointer is, as in Unity.
		/// </summary>
		public static bool Button(Rect position, string text) { return Engine.Button(text); }
		public static bool Button(Rect position, Texture image) { return Engine.Button(image ? image.name : ""); }
		public static void Label(Rect position, string text) { Engine.drawing.Add("label " + text); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class WWW {
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
