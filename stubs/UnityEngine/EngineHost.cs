// Stand-in for the game engine's host (UnityEngine): the scene registry, the 1/30 s frame step, the
// messages found by name (Awake, Start, Update, OnLevelWasLoaded, OnTriggerEnter, SendMessage) and
// the copying of object trees. The only part that is not the engine's own API.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		internal static string pendingScene;
		internal static bool quit;
		internal static double time;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		static MethodInfo find(System.Type type, string name) {
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m)) {
				for (System.Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) {
							m = candidate;
						}
					}
				}
				methods[(type, name)] = m;
			}
			return m;
		}

		// Calls a method by name; one with no parameters is called even when an argument is given.
		internal static bool send(MonoBehaviour b, string name, object arg = null) {
			MethodInfo m = find(b.GetType(), name);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// Sends to every behaviour of the object; false when none has the method.
		internal static bool sendAll(GameObject g, string name, object arg) {
			bool received = false;
			foreach (Component c in g.components.ToArray()) {
				if (c is MonoBehaviour b) {
					received |= send(b, name, arg);
				}
			}
			return received;
		}

		internal static void awake(MonoBehaviour b) {
			b.awoken = true;
			send(b, "Awake");
		}

		static List<MonoBehaviour> behaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray()) {
				if (g.activeInHierarchy) {
					foreach (Component c in g.components) {
						if (c is MonoBehaviour b) {
							all.Add(b);
						}
					}
				}
			}
			return all;
		}

		// One frame: input, Start, Update, due invokes, triggers, then the pending scene load.
		internal static void step() {
			Input.nextFrame();
			time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours()) {
				if (!b.destroyed && b.enabled && !b.started) {
					if (!b.awoken) {
						awake(b);
					}
					b.started = true;
					send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours()) {
				if (!b.destroyed && b.enabled && b.started) {
					send(b, "Update");
				}
			}
			foreach (MonoBehaviour b in behaviours()) {
				foreach (MonoBehaviour.Invoke i in b.invokes.ToArray()) {
					while (!b.destroyed && b.invokes.Contains(i) && i.next <= time + 1e-6) {
						i.next += i.rate;
						send(b, i.method);
					}
				}
			}
			triggers();
			if (pendingScene != null) {
				load();
			}
		}

		// A trigger newly overlapping another collider gets OnTriggerEnter(other).
		static void triggers() {
			List<Collider> all = Physics.colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in all) {
				if (!t.isTrigger) {
					continue;
				}
				Vector3 a0, a1, b0, b1;
				t.bounds(out a0, out a1);
				foreach (Collider o in all) {
					o.bounds(out b0, out b1);
					if (o != t && a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z) {
						now.Add((t, o));
						// Overlap is tested on axis-aligned boxes between any two colliders, with
						// no Rigidbody needed as the engine requires. Only the trigger's object is
						// told, where the engine tells both objects.
						if (!touching.Contains((t, o)) && t.live && o.live) {
							sendAll(t.gameObject, "OnTriggerEnter", o);
						}
					}
				}
			}
			touching = now;
		}

		static void load() {
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.ToArray()) {
				if (g.transform.parentT == null && !g.kept) {
					Object.Destroy(g);
				}
			}
			scenes[name]();
			System.Console.WriteLine("scene: " + name);
			int level = new List<string>(scenes.Keys).IndexOf(name);
			foreach (MonoBehaviour b in behaviours()) {
				send(b, "OnLevelWasLoaded", level);
			}
		}

		// Copies a tree with its components; references inside the tree point to the copy's parts.
		// As the engine does, a script's private fields start fresh rather than copied.
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(original, map);
			foreach (Object o in map.Values) {
				if (o is Component c && !(c is Transform)) {
					for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object v = f.GetValue(c);
							Object target;
							if (v is Object r && map.TryGetValue(r, out target)) {
								f.SetValue(c, target);
							} else if (v is Object[] array) {
								Object[] remapped = (Object[])array.Clone();
								for (int i = 0; i < remapped.Length; i++) {
									if (remapped[i] is Object e && map.TryGetValue(e, out target)) {
										remapped[i] = target;
									}
								}
								f.SetValue(c, remapped);
							}
						}
					}
				}
			}
			foreach (Object o in map.Values) {
				if (o is MonoBehaviour b && b.gameObject.activeInHierarchy) {
					awake(b);
				}
			}
			return copy;
		}

		static GameObject copyTree(GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.local = original.transform.local;
			copy.transform.scale = original.transform.scale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (c is Transform) {
					continue;
				}
				Component k = (Component)c.copy();
				if (k is MonoBehaviour b) {
					object fresh = System.Activator.CreateInstance(c.GetType());
					for (System.Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							f.SetValue(k, f.GetValue(fresh));
						}
					}
					b.awoken = b.started = false;
					b.invokes = new List<MonoBehaviour.Invoke>();
				}
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) {
				Transform t = copyTree(child.gameObject, map).transform;
				t.parentT = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}
	}
}
