// Stand-in for the Unity engine: the built-in components the game's scripts use, holding plain
// state. Nothing is rendered, animated, simulated or heard; the host reads and sets the state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Orthographic, looking along z; the screen's aspect gives the width of the view.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.inScene && go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float height = orthographicSize * 2;
			float width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - 0.5f) * width, centre.y + (position.y - 0.5f) * height, centre.z + position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public enum AnimatorUpdateMode {
		Normal,
		AnimatePhysics,
		UnscaledTime,
	}

	/// <summary>
	/// Parameters only; a trigger reads as a set bool.
	/// </summary>
	public class Animator : Behaviour {
		[NonSerialized] readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();

		public AnimatorUpdateMode updateMode;

		public static int StringToHash(string name) => name.GetHashCode();

		public void SetBool(int id, bool value) => parameters[id] = value;
		public bool GetBool(int id) => parameters.TryGetValue(id, out bool value) && value;
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public void SetTrigger(int id) => parameters[id] = true;
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	/// <summary>
	/// Plays in real time: isPlaying from the start, once any delay has passed, until the clip's
	/// length is over.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] bool playing;
		[NonSerialized] float startTime;

		public bool isPlaying => playing && clip != null && Time.realtimeSinceStartup >= startTime && Time.realtimeSinceStartup < startTime + clip.length;

		/// <summary>
		/// Seconds played since the last start.
		/// </summary>
		public float time => isPlaying ? Time.realtimeSinceStartup - startTime : 0;

		public void Play() => PlayDelayed(0);

		public void PlayDelayed(float delay) {
			playing = true;
			startTime = Time.realtimeSinceStartup + delay;
		}

		public void Stop() => playing = false;
	}

	public class ParticleSystem : Component {
		public bool isEmitting { get; private set; }

		public void Play() => isEmitting = true;
		public void Stop() => isEmitting = false;
	}

	public sealed class Sprite : Object { }

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider : Behaviour { }

	public class Collider2D : Behaviour { }

	public struct ContactPoint2D {
		public Vector2 point { get; internal set; }
	}

	/// <summary>
	/// Made by the host for OnCollisionEnter2D: the other collider and where they touched.
	/// </summary>
	public class Collision2D {
		public Collider2D collider { get; }
		public ContactPoint2D[] contacts { get; }
		public Transform transform => collider.transform;

		public Collision2D(Collider2D collider, Vector2 point) {
			this.collider = collider;
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}
}
