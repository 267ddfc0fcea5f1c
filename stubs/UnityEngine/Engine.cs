// Stand-in for the Unity engine: the player loop, messages, coroutines, scenes and prefabs. The
// public members of Engine are stand-in-only calls through which the host (the example or a test)
// plays the engine's and the player's part; they are not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<int, (string name, Action create)> scenes = new Dictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Component> waking;

		/// <summary>
		/// Every line written by Debug, Application.OpenURL and the logged exceptions.
		/// </summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>
		/// Set by Application.Quit; the host ends its loop.
		/// </summary>
		public static bool QuitRequested;

		/// <summary>
		/// Set by the host for scenes that load and activate within one frame.
		/// </summary>
		public static bool QuickLoads;

		/// <summary>
		/// Lists a scene of the build; create makes its objects, as the scene file would.
		/// </summary>
		public static void AddScene(int buildIndex, string name, Action create) {
			scenes[buildIndex] = (name, create);
		}

		/// <summary>
		/// An object kept out of the scene: it gets no messages and no lookup finds it.
		/// </summary>
		public static GameObject Prefab(string name) {
			GameObject prefab = new GameObject(name);
			prefab.prefab = true;
			return prefab;
		}

		/// <summary>
		/// Creates objects as a scene file does: the fields set in create are in place before any
		/// Awake, which runs for all of them when create returns.
		/// </summary>
		public static void Build(Action create) {
			List<Component> outer = waking;
			List<Component> created = waking = new List<Component>();
			try {
				create();
			} finally {
				waking = outer;
				foreach (Component c in created)
					Awaken(c);
			}
		}

		public static void SetDisplay(int width, int height) {
			Display.main.systemWidth = width;
			Display.main.systemHeight = height;
			Screen.SetResolution(width, height, true);
		}

		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void ReleaseKey(KeyCode key) => Input.Release(key);
		public static void PressMouse(int button) => Input.PressMouse(button);
		public static void ReleaseMouse(int button) => Input.ReleaseMouse(button);
		public static void MoveMouse(Vector3 position) => Input.mousePosition = position;

		/// <summary>
		/// One frame of the given real length: Start of new behaviours, Update, coroutines,
		/// LateUpdate, then the destroys.
		/// </summary>
		public static void Frame(float seconds = 1f / 60) {
			Time.Advance(seconds);
			foreach (AsyncOperation load in loads.ToArray())
				Advance(load);
			Each("Start");
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.stopped && Ready(c) && !Step(c))
					coroutines.Remove(c);
			Each("LateUpdate");
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			Input.EndFrame();
		}

		public static void Frames(int count, float seconds = 1f / 60) {
			for (int i = 0; i < count; i++)
				Frame(seconds);
		}

		/// <summary>
		/// Drops every object, scene, listener, pref and input, and restarts the clocks.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			loads.Clear();
			scenes.Clear();
			Log.Clear();
			QuitRequested = false;
			QuickLoads = false;
			SceneManager.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			SetDisplay(1920, 1080);
		}

		/// <summary>
		/// Start once, before the first Update; Update and LateUpdate only after it.
		/// </summary>
		static void Each(string message) {
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && go.inScene && !b.destroyed && b.awoken && b.isActiveAndEnabled && b.started != (message == "Start")) {
						b.started = true;
						Send(b, message);
					}
		}

		internal static void Added(Component c) {
			if (c is MonoBehaviour)
				Serializer.Init(c, 0);
			Wake(c);
		}

		/// <summary>
		/// Now, or when the scene being built is complete.
		/// </summary>
		static void Wake(Component c) {
			if (waking != null)
				waking.Add(c);
			else
				Awaken(c);
		}

		/// <summary>
		/// Awake, then OnEnable, for a component whose object is in the scene and active; an
		/// inactive object's components wake when it is activated.
		/// </summary>
		static void Awaken(Component c) {
			if (c.destroyed || !c.gameObject.inScene || !c.gameObject.activeInHierarchy)
				return;
			if (!c.awoken) {
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
				Send(c, "OnEnable");
		}

		static void Disable(Component c) {
			if (c is Behaviour b && b.enabled && c.awoken)
				Send(c, "OnDisable");
			if (c is MonoBehaviour m)
				StopCoroutines(m);
		}

		internal static void ActivationChanged(GameObject go, bool active) {
			foreach (Component c in go.components.ToArray())
				if (active)
					Awaken(c);
				else
					Disable(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b) {
			if (b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy)
				Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void SendMessage(GameObject go, string name, params object[] args) {
			if (!go.inScene || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Send(c, name, args);
		}

		/// <summary>
		/// Calls the method of that name declared on the most-derived class, private ones included;
		/// an exception is logged and the caller goes on.
		/// </summary>
		static void Send(Component c, string name, params object[] args) {
			if (!(c is MonoBehaviour))
				return;
			(Type, string, int) key = (c.GetType(), name, args.Length);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
				messages[key] = method = Find(c.GetType(), name, args.Length);
			try {
				method?.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
		}

		static MethodInfo Find(Type type, string name, int parameters) {
			for (; type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogWarning("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Step(c))
				coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner)
					c.stopped = true;
			coroutines.RemoveAll(c => c.stopped);
		}

		static bool Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext())
					return false;
			} catch (Exception e) {
				Debug.LogException(e);
				return false;
			}
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			c.since = c.wait is WaitForSecondsRealtime ? Time.realtimeSinceStartup : Time.time;
			return true;
		}

		/// <summary>
		/// A wait is timed from when it was yielded, and nothing resumes in the frame it yielded.
		/// </summary>
		static bool Ready(Coroutine c) {
			if (c.frame >= Time.frameCount)
				return false;
			if (c.wait is WaitForSeconds scaled)
				return Time.time - c.since >= scaled.seconds;
			if (c.wait is WaitForSecondsRealtime real)
				return Time.realtimeSinceStartup - c.since >= real.seconds;
			return true;
		}

		internal static void Destroy(Object obj) {
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		/// <summary>
		/// OnDisable and OnDestroy for what was awake, children first; the object's coroutines stop.
		/// </summary>
		static void DestroyNow(Object obj) {
			if (obj.destroyed)
				return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.destroyed = true;
				go.transform.Attach(null);
				objects.Remove(go);
			} else if (obj is Component c) {
				if (c.gameObject.inScene && c.gameObject.activeInHierarchy)
					Disable(c);
				if (c is MonoBehaviour m)
					StopCoroutines(m);
				if (c.awoken && c.gameObject.inScene)
					Send(c, "OnDestroy");
				c.destroyed = true;
			} else
				obj.destroyed = true;
		}

		internal static void LoadScene(int buildIndex) {
			(string name, Action create) scene;
			if (!scenes.TryGetValue(buildIndex, out scene)) {
				Debug.LogError("Scene with build index " + buildIndex + " is not in the build");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.inScene && !go.keep)
					DestroyNow(go);
			SceneManager.active = new Scene(scene.name, buildIndex);
			Time.timeSinceLevelLoad = 0;
			Build(scene.create);
			SceneManager.Loaded();
		}

		/// <summary>
		/// Progress is 0, then exactly 0.9 for one frame; the frame after, the scene loads. With
		/// QuickLoads, an allowed load ends in its first frame and 0.9 is never seen.
		/// </summary>
		internal static AsyncOperation LoadSceneAsync(int buildIndex) {
			if (!scenes.ContainsKey(buildIndex)) {
				Debug.LogError("Scene with build index " + buildIndex + " is not in the build");
				return null;
			}
			AsyncOperation load = new AsyncOperation { buildIndex = buildIndex };
			loads.Add(load);
			return load;
		}

		static void Advance(AsyncOperation load) {
			if (load.progress < 0.9f && !(QuickLoads && load.allowSceneActivation)) {
				load.progress = 0.9f;
			} else if (load.allowSceneActivation) {
				loads.Remove(load);
				LoadScene(load.buildIndex);
				load.progress = 1;
				load.isDone = true;
			}
		}

		/// <summary>
		/// Copies the object with its children and its components' fields; references into the
		/// copied hierarchy, event listeners included, point at the copies.
		/// </summary>
		internal static Dictionary<Object, Object> Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> created = new List<Component>();
			GameObject copy = Clone(original, copies, created);
			Func<Object, Object> redirect = o => copies.TryGetValue(o, out Object c) ? c : o;
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component)
					Serializer.Copy(pair.Key, pair.Value, redirect);
			copy.transform.Attach(parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in created)
				Wake(c);
			return copies;
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> copies, List<Component> created) {
			GameObject copy = new GameObject(source.name, source.activeSelf) { tag = source.tag };
			copies[source] = copy;
			foreach (Component c in source.components) {
				Component twin = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(twin);
				copies[c] = twin;
				created.Add(twin);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copies, created).transform.Attach(copy.transform);
			return copy;
		}
	}

	/// <summary>
	/// What the engine's serializer does to fields: fills empty serialized ones and copies them
	/// for Instantiate.
	/// </summary>
	static class Serializer {
		static IEnumerable<FieldInfo> Fields(Type type) {
			for (; type != typeof(Component) && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						yield return f;
		}

		static bool IsSerializableClass(Type type) {
			return type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
				&& type.Assembly != typeof(object).Assembly;
		}

		/// <summary>
		/// Public and [SerializeField] strings, arrays, lists, events and serializable classes are
		/// never null.
		/// </summary>
		internal static void Init(object target, int depth) {
			foreach (FieldInfo f in Fields(target.GetType())) {
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(target) != null)
					continue;
				Type type = f.FieldType;
				object value = null;
				if (type == typeof(string))
					value = "";
				else if (type.IsArray)
					value = Array.CreateInstance(type.GetElementType(), 0);
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					value = Activator.CreateInstance(type);
				else if (IsSerializableClass(type) && depth < 7) {
					value = Activator.CreateInstance(type, true);
					Init(value, depth + 1);
				}
				if (value != null)
					f.SetValue(target, value);
			}
		}

		internal static void Copy(object from, object to, Func<Object, Object> redirect) {
			foreach (FieldInfo f in Fields(from.GetType()))
				if (!f.IsInitOnly)
					f.SetValue(to, CopyValue(f.GetValue(from), redirect));
		}

		static object CopyValue(object value, Func<Object, Object> redirect) {
			if (value is Object o)
				return redirect(o);
			if (value is Events.UnityEvent e)
				return e.Copy(redirect);
			if (value is Array array) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), redirect), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, redirect));
				return copy;
			}
			if (value != null && IsSerializableClass(value.GetType())) {
				object copy = Activator.CreateInstance(value.GetType(), true);
				Copy(value, copy, redirect);
				return copy;
			}
			return value;
		}
	}
}
