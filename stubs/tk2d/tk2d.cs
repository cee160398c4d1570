// Stand-in for the 2D toolkit (tk2d*): sprites are their names, text is its string, and touch input
// presses, releases and clicks UI items under the pointer. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteDefinition CurrentSprite;
	public int SortingOrder;
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = new Color(1, 1, 1, 1);

	public void SetSprite(string name) {
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public bool Playing;
	public int frame;

	public void Play() {
		Playing = true;
	}
	public void Stop() {
		Playing = false;
	}
	public void SetFrame(int currFrame) {
		frame = currFrame;
	}
}

// Places its object at the screen's lower centre plus the offset in pixels.
public class tk2dCameraAnchor : MonoBehaviour {
	public Vector2 AnchorOffsetPixels;

	public void ForceUpdateTransform() {
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f + AnchorOffsetPixels.x, AnchorOffsetPixels.y, 0));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public float VisibleAreaLength;
	public float ContentLength;
}

// The older toolkit button: a click on its collider sends messageName to targetObject.
public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageName;

	void Update() {
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue)) {
			targetObject.SendMessage(messageName);
		}
	}
}

public class tk2dUIItem : MonoBehaviour {
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public event System.Action<tk2dUIItem> OnDownUIItem;
	public event System.Action<tk2dUIItem> OnReleaseUIItem;
	internal bool isPressed;

	public tk2dUIItem ParentUIItem {
		get {
			tk2dUIItem item = null;
			for (Transform t = transform.parent; t != null && item == null; t = t.parent) {
				item = t.GetComponent<tk2dUIItem>();
			}
			return item;
		}
	}

	void send(string method) {
		if (sendMessageTarget != null && method != "") {
			sendMessageTarget.SendMessage(method, this);
		}
	}

	internal void down() {
		isPressed = true;
		OnDownUIItem?.Invoke(this);
		send(SendMessageOnDownMethodName);
	}

	internal void click() {
		send(SendMessageOnClickMethodName);
	}

	public void Release() {
		if (isPressed) {
			isPressed = false;
			OnReleaseUIItem?.Invoke(this);
			send(SendMessageOnReleaseMethodName);
		}
	}
}

// A press takes the nearest collider under the pointer that carries an enabled item, and its
// parent items; a release releases them and clicks those still under the pointer.
public class tk2dUIManager : MonoBehaviour {
	public static tk2dUIManager Instance;
	public bool InputEnabled = true;
	List<tk2dUIItem> pressed = new List<tk2dUIItem>();

	void Awake() {
		Instance = this;
	}

	void Update() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && InputEnabled) {
			foreach (RaycastHit hit in Physics.RaycastAll(ray)) {
				tk2dUIItem item = hit.collider.GetComponent<tk2dUIItem>();
				if (item != null && item.enabled) {
					for (; item != null; item = item.ParentUIItem) {
						pressed.Add(item);
						item.down();
					}
					break;
				}
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			foreach (tk2dUIItem item in pressed.ToArray()) {
				if (item.isPressed) {
					item.Release();
					RaycastHit hit;
					Collider c = item.GetComponent<Collider>();
					if (c != null && c.Raycast(ray, out hit, float.MaxValue)) {
						item.click();
					}
				}
			}
			pressed.Clear();
		}
	}
}

// A pressed item follows the pointer.
public class tk2dUIDragItem : MonoBehaviour {
	Vector3 offset;

	void Start() {
		GetComponent<tk2dUIItem>().OnDownUIItem += item => offset = transform.position - pointer();
	}

	Vector3 pointer() {
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	void Update() {
		if (GetComponent<tk2dUIItem>().isPressed) {
			Vector3 p = pointer() + offset;
			transform.position = new Vector3(p.x, p.y, transform.position.z);
		}
	}
}
