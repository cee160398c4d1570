// Stand-in for the game engine's camera, screen, input, rendering flags, audio, saved settings and
// application (UnityEngine). Sounds are printed as "sound: play CLIP"; nothing is drawn.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// Orthographic, always 10.24 world units across.
	public class Camera : Behaviour {
		internal const float width = 10.24f;

		public static Camera main {
			// Does not check the camera's enabled flag, which Unity's Camera.main requires.
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			float height = width * Screen.height / Screen.width;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * width, c.y + (p.y / Screen.height - 0.5f) * height, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public static class Input {
		internal static bool button, wasButton, down, up;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		internal static void nextFrame() {
			down = button && !wasButton;
			up = !button && wasButton;
			wasButton = button;
			keysDown = keys;
			keys = new HashSet<KeyCode>();
		}

		/// <summary>
		/// Ignores which button is asked for, so every index reports the one pointer state, while
		/// Unity tracks each button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int b) {
			return down;
		}
		public static bool GetMouseButtonUp(int b) {
			return up;
		}
		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			System.Console.WriteLine("sound: play " + clip.name);
		}

		public void Stop() {
			if (isPlaying) {
				System.Console.WriteLine("sound: stop " + clip.name);
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) {
			System.Console.WriteLine("sound: play " + oneShot.name);
		}
	}

	public class AssetBundle : Object {
		public Object[] assets;

		public T[] LoadAllAssets<T>() where T : Object {
			return assets.OfType<T>().ToArray();
		}
	}

	// Kept in the file named by PLAYERPREFS (else PlayerPrefs.txt), one key=value a line.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static string path {
			get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
		}
		static Dictionary<string, string> prefs {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0]) {
						int i = line.IndexOf('=');
						if (i > 0) {
							values[line.Substring(0, i)] = line.Substring(i + 1);
						}
					}
				}
				return values;
			}
		}
		static void save() {
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int i;
			return prefs.ContainsKey(key) && int.TryParse(prefs[key], out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}
		public static string GetString(string key, string defaultValue = "") {
			return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
		}
		/// <summary>
		/// Writes the file on every call, while Unity keeps changes in memory until Save or a
		/// normal quit.
		/// </summary>
		public static void SetString(string key, string value) {
			prefs[key] = value;
			save();
		}
		public static void DeleteAll() {
			prefs.Clear();
			save();
		}
	}

	public static class Application {
		// The scene is swapped at the end of the frame.
		public static void LoadLevel(string name) {
			EngineHost.pendingScene = name;
		}

		public static void Quit() {
			System.Console.WriteLine("quit");
			EngineHost.quit = true;
		}
	}
}
