// Stand-in for the game engine's scene objects and components: what the scripts read and set, kept plainly
// in memory; Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object {
		public string name;
		/// <summary>
		/// Only a null check here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return active; } }
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string tag) { return this.tag == tag; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}
		/// <summary>
		/// Only a plain name is matched here; Unity's Find also takes a slash-separated hierarchy
		/// path.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.active && o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				bool was = on && gameObject.activeSelf;
				on = value;
				// Turning the behaviour off sends OnDisable, but turning it back on sends no
				// OnEnable, unlike Unity.
				if (was && !value)
					Engine.Send(this, "OnDisable", true);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void StartCoroutine(string methodName) { Engine.Run(this, (IEnumerator)Engine.Send(this, methodName, true)); }
	}

	// One angle about z: a 2D object turns only in the screen's plane.
	public class Transform : Component {
		public Vector3 position;
		public float angle;
		float radians { get { return angle * (float)Math.PI / 180; } }
		public Vector3 up {
			get { return new Vector3(-(float)Math.Sin(radians), (float)Math.Cos(radians), 0); }
			set { angle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI); }
		}
		public Vector3 right { get { return new Vector3((float)Math.Cos(radians), (float)Math.Sin(radians), 0); } }
		public void Rotate(Vector3 eulerAngles) { angle = (angle + eulerAngles.z) % 360; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main {
			get { GameObject o = Engine.objects.Find(g => g.activeSelf && g.CompareTag("MainCamera")); return o ? o.GetComponent<Camera>() : null; }
		}
		// Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		// The object's position is a viewport point (0 to 1); pixelInset is placed from it in pixels.
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { public int fontSize; }
	public class GUISkin : Object { public GUIStyle button = new GUIStyle(); }

	public class AudioClip : Object {
		public float length = 1;
	}

	// Plays in unscaled time, so a sound runs on while the game is paused; each Play starts the clip over
	// and prints a line.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		AudioClip playing;
		float end;
		public bool isPlaying { get { return playing && (loop || Engine.time < end); } }
		public void Play() {
			Engine.Sound(clip);
			playing = clip;
			end = Engine.time + clip.length;
		}
		public void Stop() { playing = null; }
		/// <summary>
		/// Position and volume are ignored here; Unity plays the clip from that point at that
		/// volume.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Engine.Sound(clip); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	// Each physics step the forces become velocity, drag slows it, and velocity moves the object.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// Drag starts at 1 here, where Unity's Rigidbody2D starts at 0.
		/// </summary>
		public float mass = 1, drag = 1;
		Vector2 force;
		public void AddForce(Vector2 f) { force = force + f; }
		internal void Step(float dt) {
			// No gravity is ever added, unlike Unity, where a body falls by default.
			velocity = (velocity + force * (dt / mass)) * (1 / (1 + drag * dt));
			force = new Vector2();
			transform.position = transform.position + (Vector3)(velocity * dt);
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			foreach (GameObject o in Engine.objects.Where(g => g.activeSelf))
				foreach (BoxCollider2D c in o.components.OfType<BoxCollider2D>())
					if (c.enabled && Math.Abs(point.x - o.transform.position.x) <= c.size.x / 2 && Math.Abs(point.y - o.transform.position.y) <= c.size.y / 2)
						return c;
			return null;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Resources {
		// No assets here: a blank object of the asked type, named by its path.
		public static Object Load(string path, Type type) {
			Object o = (Object)Activator.CreateInstance(type);
			o.name = path;
			return o;
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
