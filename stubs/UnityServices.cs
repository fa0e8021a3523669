// Stand-in for UnityEngine's static services (Time, Input, Application, Screen, Debug, PlayerPrefs,
// GUILayout): a plain stand-in of the engine; the host sets the input and reads what was asked.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>The fixed step inside FixedUpdate, else the scaled frame time.</summary>
		public static float deltaTime { get { return Engine.inFixed ? Engine.FixedStep : Engine.frameDelta; } }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}
	}

	/// <summary>This frame's input, as the host set it; the mouse follows the first touch.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
		public static Vector3 mousePosition { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void Quit()
		{
			Engine.QuitRequested = true;
			Engine.Print("Application quit");
		}
		public static void OpenURL(string url)
		{
			Engine.OpenedUrls.Add(url);
			Engine.Print("URL opened: " + url);
		}
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("Log: " + message); }
		public static void LogError(object message) { Engine.Error(message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	/// <summary>Kept in memory for the session.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>For the host: every key and value.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return values; }
	}

	/// <summary>What OnGUI draws is kept for the host; a button is true in the frame the host clicks its text.</summary>
	public static class GUILayout
	{
		public static void Label(string text) { Engine.Gui.Add(text); }
		public static bool Button(string text)
		{
			Engine.Gui.Add("[" + text + "]");
			return Engine.guiClick == text;
		}
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
