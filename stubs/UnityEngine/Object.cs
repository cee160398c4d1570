// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms, as far as the game's scripts use them. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as the scripts' "!= null" checks expect.
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(alive(a), alive(b));
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		static Object alive(Object o) {
			return o is null || o.destroyed ? null : o;
		}

		internal object copy() {
			return MemberwiseClone();
		}

		/// <summary>
		/// A component argument fails this cast here, while Unity clones the component's game
		/// object and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) {
			return EngineHost.Clone((GameObject)original);
		}

		/// <summary>
		/// Takes effect at once, so the object drops out of searches and raycasts right away. Unity
		/// defers Destroy to the end of the current frame's update.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) {
				g.transform.parentT?.children.Remove(g.transform);
				destroyTree(g);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
		static void destroyTree(GameObject g) {
			g.destroyed = true;
			EngineHost.objects.Remove(g);
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				destroyTree(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) {
				EngineHost.awake(mb);
			}
			return c;
		}

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return EngineHost.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		// Calls the named method on every behaviour of this object, with or without the argument.
		public void SendMessage(string methodName, object value) {
			if (!EngineHost.sendAll(this, methodName, value)) {
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Invoke> invokes = new List<Invoke>();

		internal class Invoke {
			public string method;
			public double next, rate;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invokes.Add(new Invoke { method = methodName, next = EngineHost.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			invokes.RemoveAll(i => i.method == methodName);
		}
	}

	// No rotation: a point's world place is the parent's place plus the parent's scale times it.
	public class Transform : Component {
		internal Vector3 local;
		internal Vector3 scale = new Vector3(1, 1, 1);
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}
		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}
		internal Vector3 lossyScale {
			get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); }
		}
		public Vector3 position {
			get { return parentT == null ? local : parentT.TransformPoint(local); }
			set { local = parentT == null ? value : Vector3.Unscale(value - parentT.position, parentT.lossyScale); }
		}

		// Setting the parent keeps the world position and scale.
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				scale = value == null ? worldScale : Vector3.Unscale(worldScale, value.lossyScale);
				position = worldPosition;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Vector3 TransformPoint(Vector3 p) {
			return position + Vector3.Scale(lossyScale, p);
		}

		/// <summary>
		/// Finds direct children by exact name only, where Unity's Find also follows '/' paths.
		/// </summary>
		public Transform FindChild(string name) {
			return children.Find(c => c.gameObject.name == name);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}
}
