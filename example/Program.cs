// The host: plays the engine's part for the game's scripts. It gives the stand-in engine its scenes in build
// order, builds each scene's objects with their fields set as the editor would, and turns typed commands
// into input and frames.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Trails;
using UnityEngine;

/// <summary>
/// Registers seven scenes with Engine in build order (intro, main, levels, then Track1 to Track4
/// sharing one builder), feeds each line of standard input to Do, and calls Engine.Quit when input
/// ends. A builder runs when Engine loads its scene; it names the objects and fills the scripts'
/// public fields directly, so scripts that look objects up by name depend on the names used here.
/// Do turns a line's words into Engine input, contacts or frames, or prints state through Show,
/// Inspect and the prefs listing. Bad arguments print an error, and reading goes on.
/// </summary>
public static class Program {
	/// <summary>
	/// Number of track scenes and of level icons; both loops read it, so changing it changes the
	/// scene list and the level page count together.
	/// </summary>
	const int Tracks = 4;

	public static void Main() {
		Scenes();
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line);
		Engine.Quit();
	}

	public static void Scenes() {
		// A second call adds nothing once any scene is registered, so the indices stay as first
		// set: intro 0, main 1, levels 2, Track1 to Track4 at 3 to 6.
		if (Engine.scenes.Count > 0)
			return;
		Engine.AddScene("intro", () => {
			MainCamera();
			Make("Logo", -20, 0).AddComponent<Move>();
		});
		Engine.AddScene("main", () => {
			MainCamera();
			InvMove slide = Make("TitleSlide", 20, 0).AddComponent<InvMove>();
			slide.g1 = Make("IntroLogo", 0, 0);
			slide.g2 = Hidden("Title", 0, 2);
			slide.g3 = Hidden("PlayButton", 0, -2);
			slide.cameraTexture = new Texture2D { name = "fade" };
		});
		Engine.AddScene("levels", Levels);
		for (int i = 1; i <= Tracks; i++)
			Engine.AddScene("Track" + i, Track);
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged") {
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Hidden(string name, float x, float y) {
		GameObject o = Make(name, x, y);
		o.SetActive(false);
		return o;
	}

	static GameObject MainCamera() {
		GameObject cam = Make("Main Camera", 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	static Texture Tex(string name) { return new Texture { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// One icon a page: LevelUI moves the camera 20 units left per page.
	static void Levels() {
		LevelUI ui = MainCamera().AddComponent<LevelUI>();
		ui.mySkin = new GUISkin();
		ui.right = Tex("right");
		ui.left = Tex("left");
		for (int i = 1; i <= Tracks; i++) {
			string name = "Level" + i;
			// Icon i sits at x = -20 × (i - 1): Level1 at 0, Level2 at -20, Level4 at -60, each
			// with its green and red sprites on the same spot.
			float x = -20 * (i - 1);
			GameObject icon = Make(name, x, 0);
			icon.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
			LevelSelectIcon level = icon.AddComponent<LevelSelectIcon>();
			level.levelNumber = i.ToString();
			level.greenSprite = Make(name + "Green", x, 0);
			level.redSprite = Make(name + "Red", x, 0);
			// Four hidden cups, numbered 0 to 3, share a spot below the icon; three hidden stars,
			// numbered 1 to 3, sit above it at x - 1, x and x + 1.
			level.cups = Enumerable.Range(0, 4).Select(c => Hidden(name + "Cup" + c, x, -3)).ToArray();
			level.stars = Enumerable.Range(1, 3).Select(s => Hidden(name + "Star" + s, x + s - 2, 3)).ToArray();
		}
	}

	// A square loop with corners at +-60, driven anticlockwise from the finish line at the bottom.
	static void Track() {
		GameObject cam = MainCamera();
		cam.transform.position = new Vector3(-4, -60, -10);
		cam.GetComponent<Camera>().orthographicSize = 10;
		AudioController sound = cam.AddComponent<AudioController>();
		sound.engine = Source(cam, "engine");
		sound.skid = Source(cam, "skid");
		sound.gravel = Source(cam, "gravel");
		GameObject overlay = Hidden("Overlay", 0, 0);
		Pause pause = cam.AddComponent<Pause>();
		pause.Overlay = overlay;
		pause.mySkin = new GUISkin();
		pause.audioOn = Tex("audioOn");
		pause.audioOff = Tex("audioOff");
		touchUI touch = cam.AddComponent<touchUI>();
		touch.GasButton = Pad("GasButton", 0.83f, 0.05f);
		touch.BrakeButton = Pad("BrakeButton", 0.66f, 0.05f);
		touch.LeftButton = Pad("LeftButton", 0.02f, 0.05f);
		touch.RightButton = Pad("RightButton", 0.19f, 0.05f);
		touch.pause = Pad("PauseButton", 0.9f, 0.84f);
		touch.rank = Text("Rank");
		touch.lap = Text("Lap");
		touch.time = Text("CountdownTimer");
		ZoomEffect zoom = cam.AddComponent<ZoomEffect>();
		zoom.leftBound = zoom.bottomBound = -60;
		zoom.rightBound = zoom.topBound = 60;
		cam.AddComponent<SmoothFollow2D>();
		TwitterShare twitter = cam.AddComponent<TwitterShare>();
		twitter.twitter = Tex("twitter");
		twitter.quit = Tex("quit");
		cam.AddComponent<WebViewBehavior>();
		cam.AddComponent<FacebookShare>().facebook = Tex("facebook");
		cam.AddComponent<RaceTimer>();
		foreach (string name in new[] { "YouFinished", "FinalPosition", "Comment", "Ordinal" })
			Text(name);

		GameObject player = Car("PlayerCar", -4, -60, "Player");
		player.GetComponent<Car>().isPlayer = true;
		NewCarScript drive = player.AddComponent<NewCarScript>();
		drive.rTrail = Make("RightTrail", -4, -60).AddComponent<TrailEmitter>();
		drive.lTrail = Make("LeftTrail", -4, -60).AddComponent<TrailEmitter>();
		player.AddComponent<Rotate>();
		WrongWay wrongWay = player.AddComponent<WrongWay>();
		wrongWay.wrong = Text("txtWrongWay");
		wrongWay.wrong.text = "WRONG WAY!";
		wrongWay.splash = Clip("splash");
		wrongWay.alarm = Clip("alarm");
		wrongWay.bumps = new[] { Clip("bump1"), Clip("bump2") };
		player.AddComponent<AudioSource>();
		// Corner waypoints in driving order from bottom right: Waypoint1 (60, -60), then (60, 60),
		// (-60, 60) and (-60, -60); every AI car shares this array and heads for Waypoint1 first.
		Transform[] waypoints = new[] { new Vector2(60, -60), new Vector2(60, 60), new Vector2(-60, 60), new Vector2(-60, -60) }
			.Select((p, i) => Make("Waypoint" + (i + 1), p.x, p.y).transform).ToArray();
		GameObject[] cars = new GameObject[4];
		cars[0] = player;
		for (int i = 1; i <= 3; i++) {
			// AI i starts at (-6 - 2 × (i % 2), -60 + 2 × (i / 2)): AI1 at (-8, -60), AI2 at (-6,
			// -58) and AI3 at (-8, -58), all behind the player's x of -4.
			cars[i] = Car("AI" + i, -6 - 2 * (i % 2), -60 + 2 * (i / 2), "AI" + i);
			cars[i].AddComponent<AICarMovement>().waypoints = waypoints;
		}

		Finish finish = Solid("FinishLine", 0, -60, "Finish").AddComponent<Finish>();
		finish.Overlay = overlay;
		finish.myskin = new GUISkin();
		Make("RaceManager", 0, 0).AddComponent<MyRaceManager>().cars = cars;
		Solid("Sand", 0, 60, "Sand");
		Solid("Verge", 60, 0, "Bounds");
		Solid("Oil", 30, -60, "Oil");
		Solid("Water", -60, 0, "Water");
		Solid("Bump", -60, 30, "Bump");
		Solid("WrongWayMarker", 15, -60, "Wrong").transform.angle = -90;
	}

	static GameObject Solid(string name, float x, float y, string tag) {
		GameObject o = Make(name, x, y, tag);
		o.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
		return o;
	}

	// A car faces +x, the race direction at the start.
	static GameObject Car(string name, float x, float y, string id) {
		GameObject car = Solid(name, x, y, "Car");
		car.transform.angle = -90;
		car.AddComponent<Rigidbody2D>().mass = 0.5f;
		car.AddComponent<Car>().id = id;
		return car;
	}

	static AudioSource Source(GameObject o, string clip) {
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		// All three sources loop, so AudioController's Play and Stop calls alone decide when each
		// sound starts and ends.
		source.loop = true;
		return source;
	}

	static GUITexture Pad(string name, float x, float y) { return Make(name, x, y).AddComponent<GUITexture>(); }
	static GUIText Text(string name) { return Make(name, 0.5f, 0.5f).AddComponent<GUIText>(); }

	public static void Do(string line) {
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Words are split on spaces and tabs; a blank line, or one whose first word starts with #,
		// does nothing, so command scripts may carry comments.
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		try {
			switch (w[0]) {
			case "load": Engine.Load(w[1]); break;
			case "wait":
				// Seconds become whole frames by rounding time over frameTime: wait 1 runs 50
				// frames, and a zero or negative time runs none.
				for (int n = (int)Math.Round(Number(w[1]) / Engine.frameTime); n > 0; n--)
					Engine.Frame();
				break;
			case "press": Engine.Press(Key(w[1])); break;
			case "release": Engine.Release(Key(w[1])); break;
			// Replaces any touches with one that begins at (x, y); lift marks it ended, and Engine
			// drops it after the next frame.
			case "touch": Engine.Touch(new Vector2(Number(w[1]), Number(w[2]))); break;
			case "lift": Engine.Lift(); break;
			case "click": Engine.Click(w[1]); break;
			// Objects are named exactly; an unknown name makes Find throw ArgumentException, which
			// the catch below reports.
			case "enter": Engine.Enter(Find(w[1]), Find(w[2])); break;
			case "exit": Engine.Exit(Find(w[1]), Find(w[2])); break;
			case "hit": Engine.Hit(Find(w[1]), Find(w[2])); break;
			case "show": Show(); break;
			case "inspect": Inspect(Find(w[1])); break;
			case "prefs":
				foreach (var p in PlayerPrefs.all.OrderBy(p => p.Key))
					Console.WriteLine("pref " + p.Key + " = " + p.Value);
				break;
			default: Console.WriteLine("error: unknown command " + w[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("error: " + e.Message);
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Key names match ignoring case, so press w and press W both give KeyCode.W; Enum.Parse also
	/// accepts a number, such as 0 for W.
	/// </summary>
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	static GameObject Find(string name) {
		GameObject o = Engine.objects.Find(g => g.name == name);
		if (o == null)
			throw new ArgumentException("no object " + name);
		return o;
	}

	static void Show() {
		// These are the lines recorded by the last frame's OnGUI calls; after a load they stay as
		// they were until the next wait runs a frame.
		foreach (string drawn in Engine.drawn)
			Console.WriteLine(drawn);
		foreach (GameObject o in Engine.objects.Where(g => g.activeSelf)) {
			foreach (GUIText t in o.components.OfType<GUIText>().Where(t => t.enabled))
				Console.WriteLine("text " + o.name + ": " + t.text);
			foreach (GUITexture t in o.components.OfType<GUITexture>().Where(t => t.enabled))
				Console.WriteLine("texture " + o.name + " " + t.GetScreenRect());
		}
		Console.WriteLine("active: " + string.Join(", ", Engine.objects.Where(g => g.activeSelf).Select(g => g.name)));
		Camera cam = Camera.main;
		Console.WriteLine("timeScale " + Time.timeScale + ", volume " + AudioListener.volume + ", camera " + cam.transform.position + " size " + cam.orthographicSize);
	}

	static void Inspect(GameObject o) {
		Console.WriteLine(o.name + ": active " + o.activeSelf + ", position " + o.transform.position + ", rotation " + o.transform.angle.ToString("0.#"));
		// Transforms are skipped; for each other component, only the public instance fields
		// declared on its own type are listed, not inherited ones.
		foreach (Component c in o.components.Where(c => !(c is Transform))) {
			Behaviour b = c as Behaviour;
			Console.WriteLine("  " + c.GetType().Name + (b && !b.enabled ? " (disabled)" : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Console.WriteLine("    " + f.Name + " = " + Value(f.GetValue(c)));
		}
	}

	static string Value(object v) {
		// Strings print as text even though they are enumerable; engine objects print by name and
		// null as none; other collections print as bracketed lists formatted item by item, such as
		// cups = [Level1Cup0, Level1Cup1, Level1Cup2, Level1Cup3].
		if (v is string || !(v is IEnumerable))
			return v is UnityEngine.Object ? ((UnityEngine.Object)v).name : v == null ? "none" : v.ToString();
		return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Value)) + "]";
	}
}
