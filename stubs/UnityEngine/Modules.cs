// Stand-in for the Unity engine's modules and packages that the game's scripts use: events,
// scenes, the audio mixer, UI, TextMeshPro, 2D SpriteShape and Cinemachine. Plain state only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent {
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray())
				call();
		}

		/// <summary>
		/// Listeners on objects that Instantiate copied are moved to the copies.
		/// </summary>
		internal UnityEvent Copy(Func<Object, Object> redirect) {
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (UnityAction call in listeners) {
				Object target = call.Target as Object;
				copy.listeners.Add(target is null ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), redirect(target), call.Method));
			}
			return copy;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; }
		public int buildIndex { get; }

		internal Scene(string name, int buildIndex) {
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}

	public enum LoadSceneMode {
		Single,
		Additive,
	}

	public static class SceneManager {
		internal static Scene active = new Scene("", -1);

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadSceneAsync(sceneBuildIndex);

		internal static void Loaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

		internal static void Reset() {
			sceneLoaded = null;
			active = new Scene("", -1);
		}
	}
}

namespace UnityEngine.Audio {
	/// <summary>
	/// Only the exposed parameters named at creation can be set or read; they start at 0.
	/// </summary>
	public class AudioMixer : Object {
		readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

		public AudioMixer(params string[] exposedParameters) {
			foreach (string parameter in exposedParameters)
				exposed[parameter] = 0;
		}

		public bool SetFloat(string name, float value) {
			if (!exposed.ContainsKey(name))
				return false;
			exposed[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Scrollbar : Behaviour {
		public float value;
	}

	public class ScrollRect : Behaviour {
		public Scrollbar horizontalScrollbar;
	}
}

namespace UnityEngine.U2D {
	[Serializable]
	public class Spline {
		Vector3[] points = new Vector3[4];

		public Vector3 GetPosition(int index) => points[index];
		public void SetPosition(int index, Vector3 point) => points[index] = point;
	}

	public class SpriteShapeController : Behaviour {
		public Spline spline = new Spline();

		/// <summary>
		/// Rebuilds the shape's mesh in the engine; nothing is drawn here.
		/// </summary>
		public void RefreshSpriteShape() { }
	}
}

namespace TMPro {
	public class TextMeshProUGUI : Behaviour {
		public string text = "";
	}
}

namespace Cinemachine {
	public struct LensSettings {
		public float OrthographicSize;
	}

	public class CinemachineVirtualCamera : Behaviour {
		public LensSettings m_Lens = new LensSettings { OrthographicSize = 5 };

		/// <summary>
		/// The pipeline's components sit on the camera's own object here.
		/// </summary>
		public T GetCinemachineComponent<T>() where T : Component => GetComponent<T>();
	}

	public class CinemachineFramingTransposer : Behaviour {
		public float m_ScreenX = 0.5f;
	}
}
