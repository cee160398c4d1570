// The start: reads --size WxH and --seed N, loads the home scene, then runs the frames for the typed
// commands read from standard input until quit or end of input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// So float parsing and dump's F2 positions use a dot as the decimal mark on any host
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 1024;
		Screen.height = 768;
		UnityEngine.Random.InitState(Environment.TickCount);
		// Arguments are read in flag and value pairs, and unknown flags and a trailing lone
		// argument are skipped. A size without an x throws here, outside the command loop's catch.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--size") {
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			} else if (args[i] == "--seed") {
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			}
		}
		EngineHost.quit = false;
		Scenes.start();
		frames(2);
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words[0] == "quit") {
				break;
			}
			// A failing command only prints its message, and the loop then reads the next line, so
			// tap nowhere prints error: no object nowhere.
			try {
				run(words);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void frames(int count) {
		for (int i = 1; i <= count && !EngineHost.quit; i++) {
			EngineHost.step();
		}
	}

	// The pointer is placed where the world point shows on the screen.
	static void pointer(Vector3 world, bool pressed) {
		Vector3 c = Camera.main.transform.position;
		// The camera shows Camera.width world units across and the screen's aspect in height. A
		// width of 10 on 1024 by 768 gives 7.5, and world (1, 0) seen from a camera at (0, 0)
		// lands on pixel (614.4, 384).
		float height = Camera.width * Screen.height / Screen.width;
		Input.mousePosition = new Vector3((world.x - c.x) / Camera.width * Screen.width + Screen.width / 2f, (world.y - c.y) / height * Screen.height + Screen.height / 2f, 0);
		Input.button = pressed;
		frames(1);
	}

	static void run(string[] words) {
		switch (words[0]) {
		case "tap":
			Vector3 p = point(words[1]);
			pointer(p, true);
			pointer(p, false);
			break;
		case "drag":
			// Each leg between neighbouring points is walked in ten pressed frames. So drag a b c
			// takes one press frame, twenty moving frames and one release frame, and a single
			// point gives a press and a release in place.
			Vector3[] points = new Vector3[words.Length - 1];
			for (int i = 1; i < words.Length; i++) {
				points[i - 1] = point(words[i]);
			}
			pointer(points[0], true);
			for (int i = 1; i < points.Length; i++) {
				for (int s = 1; s <= 10; s++) {
					pointer(points[i - 1] + (points[i] - points[i - 1]) * (s / 10f), true);
				}
			}
			pointer(points[points.Length - 1], false);
			break;
		case "key":
			Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
			frames(1);
			break;
		case "wait":
			// Time is counted in frames of 1/30 s: wait 1.5 runs 45 frames, and wait 0.01 rounds
			// down to none.
			frames((int)Math.Round(float.Parse(words[1]) * 30));
			break;
		case "dump":
			foreach (GameObject g in EngineHost.objects) {
				if (g.activeInHierarchy) {
					Console.WriteLine(describe(g));
				}
			}
			break;
		default:
			throw new Exception("unknown command " + words[0]);
		}
	}

	static string path(GameObject g) {
		return g.transform.parent == null ? g.name : path(g.transform.parent.gameObject) + "/" + g.name;
	}

	static string describe(GameObject g) {
		Vector3 p = g.transform.position;
		string line = string.Format("{0} ({1:F2}, {2:F2}, {3:F2})", path(g), p.x, p.y, p.z);
		tk2dSprite sprite = g.GetComponent<tk2dSprite>();
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		Renderer renderer = g.GetComponent<Renderer>();
		if (sprite != null) {
			line += " sprite=" + sprite.CurrentSprite.name;
		}
		if (text != null) {
			line += " text=" + text.text;
		}
		if (renderer != null && !renderer.enabled) {
			line += " hidden";
		}
		return line;
	}

	// A point is "x,y" in world units, or the world position of the first active object whose path
	// ends with the name.
	static Vector3 point(string text) {
		string[] xy = text.Split(',');
		if (xy.Length == 2) {
			return new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
		}
		// Prefixing both sides with a slash makes pan1 match game/stove/pan1 but not a name that
		// merely ends in pan1. Among several matches, the earliest in EngineHost.objects wins.
		GameObject g = EngineHost.objects.Find(o => o.activeInHierarchy && ("/" + path(o)).EndsWith("/" + text));
		if (g == null) {
			throw new Exception("no object " + text);
		}
		return g.transform.position;
	}
}
