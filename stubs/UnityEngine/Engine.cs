// Stand-in for the game engine's player loop, which the scripts rely on: the scene list, loading, frames,
// coroutines, contacts between objects and the host's input. The host (example/) gives the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine {
		public const float frameTime = 0.02f;
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static float time;
		internal static List<string> drawing = new List<string>();
		internal static int loaded, pending = -1, frame;
		static List<Routine> routines = new List<Routine>();
		static List<GameObject[]> contacts = new List<GameObject[]>();
		static List<string> clicks = new List<string>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public bool endOfFrame, done;
			public int frame;
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Load(string name) {
			Application.LoadLevel(name);
			Load();
		}

		static void Load() {
			int index = pending;
			pending = -1;
			if (index < 0) {
				Debug.Log("error: no such scene");
				return;
			}
			Unload();
			loaded = index;
			Debug.Log("scene: " + scenes[index].Key);
			scenes[index].Value();
			foreach (MonoBehaviour b in Scripts(true))
				Awake(b);
		}

		// The old scene's enabled scripts get OnDisable, then it and its coroutines are gone. A scene always
		// runs a frame before another replaces it, so only started scripts are told.
		static void Unload() {
			foreach (MonoBehaviour b in Scripts(false).Where(b => b.started))
				Send(b, "OnDisable");
			routines.Clear();
			contacts.Clear();
			objects = new List<GameObject>();
			Input.touches = new Touch[0];
		}

		public static void Quit() {
			Unload();
			PlayerPrefs.Save();
		}

		public static void Frame() {
			frame++;
			time += frameTime;
			foreach (MonoBehaviour b in Scripts(true).Where(b => !b.awoken))
				Awake(b);
			foreach (MonoBehaviour b in Scripts(false).Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			if (Time.timeScale > 0) {
				SendAll("FixedUpdate");
				foreach (GameObject[] c in contacts.ToList())
					Trigger(c[0], c[1], "OnTriggerStay2D");
				foreach (Rigidbody2D body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
					body.Step(Time.deltaTime);
			}
			SendAll("Update");
			Resume(false);
			SendAll("LateUpdate");
			drawing = new List<string>();
			// OnGUI runs once a frame here, whereas Unity may call it several times a frame, once
			// per GUI event such as layout and repaint.
			SendAll("OnGUI");
			drawn = drawing;
			foreach (string name in clicks)
				Debug.Log("error: no button " + name);
			clicks.Clear();
			Resume(true);
			Input.released.Clear();
			Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
			if (pending >= 0)
				Load();
		}

		static List<MonoBehaviour> Scripts(bool disabledToo) {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => disabledToo || b.enabled).ToList();
		}

		static void Awake(MonoBehaviour b) {
			b.awoken = true;
			Send(b, "Awake", true);
		}

		static void SendAll(string message) {
			foreach (MonoBehaviour b in Scripts(false))
				Send(b, message);
		}

		// Calls a script's own method by name, as the engine does, if the script is on and has it.
		internal static object Send(Behaviour b, string method, bool always = false, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || !always && !(b.enabled && b.gameObject.activeSelf))
				return null;
			return m.Invoke(b, args);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			r.frame = frame;
			r.done = !r.body.MoveNext();
			WaitForSeconds w = r.done ? null : r.body.Current as WaitForSeconds;
			r.wait = w != null ? w.seconds : 0;
			r.endOfFrame = !r.done && r.body.Current is WaitForEndOfFrame;
		}

		// A routine waits a frame for any yielded value, and WaitForSeconds in scaled time.
		static void Resume(bool endOfFrame) {
			foreach (Routine r in routines.ToList()) {
				if (r.done || r.endOfFrame != endOfFrame || !r.owner.gameObject.activeSelf || !endOfFrame && r.frame == frame)
					continue;
				r.wait -= endOfFrame ? 0 : Time.deltaTime;
				if (r.wait <= 1e-4f)
					Step(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static bool Button(string name) {
			drawing.Add("button " + name);
			return clicks.Remove(name);
		}

		internal static void Sound(AudioClip clip) {
			Debug.Log("sound: " + clip.name + (AudioListener.volume == 0 ? " (muted)" : ""));
		}

		public static void Press(KeyCode key) { Input.held.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); Input.released.Add(key); }
		public static void Touch(Vector2 position) { Input.touches = new[] { new Touch { position = position, phase = TouchPhase.Began } }; }
		public static void Lift() { Input.touches = Input.touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray(); }
		public static void Click(string name) { clicks.Add(name); }

		// Contacts: a's scripts hear first, then b's.
		public static void Enter(GameObject a, GameObject b) {
			Trigger(a, b, "OnTriggerEnter2D");
			if (!contacts.Any(c => c[0] == a && c[1] == b))
				contacts.Add(new[] { a, b });
		}

		public static void Exit(GameObject a, GameObject b) {
			Trigger(a, b, "OnTriggerExit2D");
			contacts.RemoveAll(c => c[0] == a && c[1] == b);
		}

		public static void Hit(GameObject a, GameObject b) {
			ColliderOf(a);
			ColliderOf(b);
			Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
			Tell(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
		}

		static void Trigger(GameObject a, GameObject b, string message) {
			Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
			Tell(a, message, cb);
			Tell(b, message, ca);
		}

		static Collider2D ColliderOf(GameObject o) {
			Collider2D c = o.GetComponent<Collider2D>();
			if (c == null)
				throw new ArgumentException(o.name + " has no collider");
			return c;
		}

		static void Tell(GameObject o, string message, object arg) {
			if (o.activeSelf)
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
					Send(b, message, false, arg);
		}
	}
}
