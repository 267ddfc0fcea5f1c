// Stand-in for the Unity engine: objects, components and the transform hierarchy, as far as the
// game's scripts use them. Not Unity's code; written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public int GetInstanceID() => id;

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Here a child object is marked just as a root one is, while Unity applies
			// DontDestroyOnLoad only to root objects and logs a warning for others.
			if (!ReferenceEquals(go, null))
				go.keep = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Instantiate(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			return (T)Engine.Instantiate(source, position, rotation, parent)[original];
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, keep;
		bool active = true;

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag is set that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; internal set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !Root.prefab;
		internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

		public GameObject(string name, params Type[] components) : this(name, true) {
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			Attach(rect ? new RectTransform() : new Transform());
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool active) {
			this.name = name;
			this.active = active;
			Engine.objects.Add(this);
		}

		internal void Attach(Component component) {
			component.owner = this;
			components.Add(component);
			if (component is Transform t)
				transform = t;
		}

		public void SetActive(bool value) {
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (inScene && was != activeInHierarchy)
				Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// Adds what [RequireComponent] names first. A RectTransform replaces the plain Transform.
		/// </summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) == null)
					AddComponent(required.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (!type.IsInstanceOfType(transform))
					transform.ReplaceBy((Transform)Activator.CreateInstance(type));
				return transform;
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			Engine.Added(component);
			return component;
		}

		internal Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public bool TryGetComponent<T>(out T component) {
			component = GetComponent<T>();
			return component != null;
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent(typeof(T)) != null)
					return t.gameObject.GetComponent<T>();
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);

		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value);

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An unknown tag gives an empty array here, where Unity throws.
			return Engine.objects.FindAll(go => go.inScene && go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public bool CompareTag(string tag) => owner.CompareTag(tag);
		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	/// <summary>
	/// World position is the parent's position plus the local one; rotation and scale are not
	/// passed down the hierarchy.
	/// </summary>
	public class Transform : Component {
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public void SetParent(Transform newParent) {
			Vector3 world = position;
			Attach(newParent);
			position = world;
		}

		internal void Attach(Transform newParent) {
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		internal void ReplaceBy(Transform replacement) {
			replacement.localPosition = localPosition;
			replacement.rotation = rotation;
			replacement.localScale = localScale;
			replacement.owner = owner;
			owner.components[owner.components.IndexOf(this)] = replacement;
			owner.transform = replacement;
			replacement.Attach(parentTransform);
			Attach(null);
			foreach (Transform child in children.ToArray())
				child.Attach(replacement);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}

	/// <summary>
	/// Pivot fixed at the centre; the parent's rect, or the screen at the root, gives the anchors'
	/// reference size.
	/// </summary>
	public class RectTransform : Transform {
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin = new Vector2(-50, -50);
		public Vector2 offsetMax = new Vector2(50, 50);

		public Vector2 sizeDelta {
			get => offsetMax - offsetMin;
			set {
				Vector2 change = value - sizeDelta;
				offsetMin -= change * 0.5f;
				offsetMax += change * 0.5f;
			}
		}

		public Rect rect {
			get {
				Vector2 reference = parent is RectTransform r ? new Vector2(r.rect.width, r.rect.height) : new Vector2(Screen.width, Screen.height);
				float width = reference.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float height = reference.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect(-width / 2, -height / 2, width, height);
			}
		}
	}
}
