// Stand-in for the Unity engine (UnityEngine): time, input, stored settings, scenes and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's runtime classes with static state that the host code sets through internal
	/// members; most members mirror Unity's, and mouse buttons are read from the current and
	/// previous held flags.
	/// </summary>
	public static class Time {
		internal static double now;
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static bool held, wasHeld;
		internal static Vector3 mouse;
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Count; } }

		/// <summary>
		/// Only button 0 is reported here, so other buttons always give false, unlike Unity, which
		/// also tracks the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			values.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		/// <summary>
		/// This is a settable field here, whereas Unity's platform is read-only and reports the
		/// real device.
		/// </summary>
		public static RuntimePlatform platform;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) {
			if (index >= 0 && index < Host.scenes.Count) Host.pending = index;
			else Debug.Log("Error: no scene " + index + " in the build");
		}

		public static void LoadLevel(string name) {
			int index = Host.scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.Log("Error: no scene '" + name + "' in the build");
			else LoadLevel(index);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			// Messages go to the console here instead of Unity's log.
			Console.WriteLine(message);
		}
	}

	public static class Screen {
		/// <summary>
		/// These are fixed fields that anyone may assign, unlike Unity's read-only properties that
		/// report the real screen.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public class RangeAttribute : Attribute {
		/// <summary>
		/// The bounds are dropped here, unlike Unity's attribute, which keeps min and max.
		/// </summary>
		public RangeAttribute(float min, float max) {
		}
	}
}
