// Stand-in for the Unity engine: time, input, screen, application, logging, prefs, coroutine
// waits and the inspector attributes, as far as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds) {
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += seconds;
		}

		internal static void Reset() {
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum KeyCode {
		/// <summary>
		/// The member numbers differ from Unity's KeyCode, where Escape is 27, RightArrow 275 and
		/// LeftArrow 276.
		/// </summary>
		None,
		Escape,
		LeftArrow,
		RightArrow,
	}

	/// <summary>
	/// Presses and releases count for the next frame, as the host makes them between frames.
	/// </summary>
	public static class Input {
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		static readonly HashSet<int> buttonsUp = new HashSet<int>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
		public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);

		internal static void Press(KeyCode key) => keysDown.Add(key);
		internal static void Release(KeyCode key) => keysUp.Add(key);
		internal static void PressMouse(int button) => buttonsHeld.Add(button);

		internal static void ReleaseMouse(int button) {
			buttonsHeld.Remove(button);
			buttonsUp.Add(button);
		}

		internal static void EndFrame() {
			keysDown.Clear();
			keysUp.Clear();
			buttonsUp.Clear();
		}

		internal static void Reset() {
			EndFrame();
			buttonsHeld.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen) {
			// The fullscreen flag is ignored and the size changes at once, while Unity makes the
			// switch only when the current frame ends.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public class Display {
		public static Display main = new Display();

		public int systemWidth { get; internal set; } = 1920;
		public int systemHeight { get; internal set; } = 1080;
	}

	public static class Application {
		public static void Quit() {
			// This only logs and sets Engine.QuitRequested, where Unity ends the player.
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// This only logs the link, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug {
		public static void Log(object message) => Write(message?.ToString());
		/// <summary>
		/// Unity adds no such prefix to the message. Here the prefix is the only mark of a warning
		/// or an error in Engine.Log.
		/// </summary>
		public static void LogWarning(object message) => Write("Warning: " + message);
		public static void LogError(object message) => Write("Error: " + message);
		public static void LogException(Exception exception) => Write("Exception: " + exception);

		static void Write(string line) {
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Editor drawing: nothing to do here.
	/// </summary>
	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>
	/// Kept in memory for the process.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
		public static void Save() { }
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForSecondsRealtime {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) => seconds = time;
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float since;
		internal bool stopped;
	}

	public class AsyncOperation : YieldInstruction {
		internal int buildIndex;
		public bool allowSceneActivation { get; set; } = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// Only the one-type form is here. Unity also has constructors that take two or three
		/// types.
		/// </summary>
		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute {
		public ContextMenu(string itemName) { }
	}
}
