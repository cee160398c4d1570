// The engine's part of the start: registers the two scenes, makes the objects kept across loads once,
// and builds each scene's objects the way the engine would load them. No art: a sprite is its name.
using UnityEngine;

public static class Scenes {
	public static void start() {
		EngineHost.scenes["home"] = home;
		EngineHost.scenes["game"] = game;
		// The audio object is tagged, so finding it means the kept objects already exist, and a
		// second call to start makes no duplicates.
		if (GameObject.FindGameObjectWithTag("audio") == null) {
			makeKept();
		}
		Application.LoadLevel("home");
	}

	static void makeKept() {
		// The audio object keeps itself through ItselfAudio's Awake, while Android is kept by the
		// explicit DontDestroyOnLoad below.
		GameObject audio = new GameObject("audio") { tag = "audio" };
		ItselfAudio a = audio.AddComponent<ItselfAudio>();
		a.bgSource = source(audio, "bg");
		a.luSource = source(audio, "lu");
		a.liaoSource = source(audio, "liao");
		a.foodPutSource = source(audio, "foodPut");
		a.hahaSource = source(audio, "haha");
		a.effectSource = audio.AddComponent<AudioSource>();
		a.button = clip("button");
		a.chan = clip("chan");
		a.next = clip("next");
		a.score = clip("score");
		a.foodPick = clip("foodPick");
		a.newScore = clip("newScore");
		a.top = clip("top");
		// Names run from 1, as item1 to item3, which matches ItselfAudio's one-based playItem,
		// playEffectLiao and playEffect.
		a.items = clips("item", 3);
		a.effectLiaos = clips("liao", 3);
		a.effects = clips("effect", 6);
		GameObject android = new GameObject("Android") { tag = "Android" };
		android.AddComponent<AndroidUnityInteraction>();
		Object.DontDestroyOnLoad(android);
		new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
	}

	static AudioClip clip(string name) {
		return new AudioClip { name = name };
	}
	static AudioClip[] clips(string name, int count) {
		AudioClip[] all = new AudioClip[count];
		for (int i = 1; i <= count; i++) {
			all[i - 1] = clip(name + i);
		}
		return all;
	}
	static AudioSource source(GameObject g, string clipName) {
		AudioSource s = g.AddComponent<AudioSource>();
		s.clip = clip(clipName);
		return s;
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent, or world
	/// values for a root.
	/// </summary>
	static GameObject make(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	/// <summary>
	/// dump reports this renderer as hidden when it is disabled, and PanelGame's setLiaoLayer reads
	/// it on the toppings. Foods get their index in the box as their sort order.
	/// </summary>
	static tk2dSprite sprite(GameObject g, string name, int order = 0) {
		tk2dSprite s = g.AddComponent<tk2dSprite>();
		s.SetSprite(name);
		s.SortingOrder = order;
		g.AddComponent<MeshRenderer>();
		return s;
	}
	static void label(GameObject g, string text) {
		g.AddComponent<tk2dTextMesh>().text = text;
	}
	static BoxCollider box(GameObject g, float width, float height, float z = 0, float depth = 0.2f) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(width, height, depth);
		b.center = new Vector3(0, 0, z);
		return b;
	}
	static tk2dUIItem item(GameObject g, GameObject target, string down = "", string release = "", string click = "") {
		tk2dUIItem i = g.AddComponent<tk2dUIItem>();
		i.sendMessageTarget = target;
		i.SendMessageOnDownMethodName = down;
		i.SendMessageOnReleaseMethodName = release;
		i.SendMessageOnClickMethodName = click;
		return i;
	}

	// The scene's root, with the camera (10 units in front) and the toolkit's input manager.
	static GameObject root(string name) {
		GameObject r = new GameObject(name);
		GameObject camera = make("camera", r, 0, 0, -10);
		// Tagged MainCamera, the tag the engine's Camera.main looks up, which Program's pointer
		// uses for its screen mapping.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		make("uimanager", r, 0, 0).AddComponent<tk2dUIManager>();
		return r;
	}

	static void home() {
		GameObject panel = make("PanelHome", root("home"), 0, 0);
		PanelHome home = panel.AddComponent<PanelHome>();
		sprite(panel, "bb_home_bg");
		// Smaller z is nearer the camera at z -10, so background, down bar, role and start button
		// stack from back to front at 0, -0.1, -0.2 and -0.3.
		home.down = make("down", panel, 0, -2.9f, -0.1f);
		sprite(home.down, "bb_home_down");
		home.role = make("role", panel, -2.6f, 0.4f, -0.2f);
		sprite(home.role, "bb_home_role");
		home.buttonStart = make("buttonStart", panel, 0, -2.64f, -0.3f);
		sprite(home.buttonStart, "bb_home_start");
		box(home.buttonStart, 2.4f, 1f);
		item(home.buttonStart, panel, click: "onStart");
		home.buttonStart.AddComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 120);
	}

	static void game() {
		GameObject r = root("game");
		GameObject prefabs = make("prefabs", r, 0, 0);
		// The templates sit under an inactive holder, so their behaviours never run. Each still
		// keeps activeSelf true, so a copy that takes activeSelf over, as EngineHost.Clone does,
		// comes out active.
		prefabs.SetActive(false);
		GameObject smoke = make("smoke", prefabs, 0, 0, -0.05f);
		sprite(smoke, "bb_smoke");
		GameObject score = make("score", prefabs, 0, 0, -0.5f);
		label(score, "");

		// Foods: outline points in front (z > 0), one point behind, so the collider has depth.
		Mesh mesh = new Mesh { vertices = new Vector3[] { new Vector3(-0.2f, -0.2f, 0.1f), new Vector3(0.2f, -0.2f, 0.1f), new Vector3(0.2f, 0.2f, 0.1f), new Vector3(-0.2f, 0.2f, 0.1f), new Vector3(0, 0, -0.1f) } };
		string[] foodSprites = { "bb_food01_1", "bb_food02_1_a", "bb_food03_1" };
		int[] counts = { 3, 5, 4 };
		GameObject[] boxes = new GameObject[3];
		for (int i = 1; i <= 3; i++) {
			// Box templates line up with the pans by index: PanelGame.fillPlate copies
			// boxInstantiate at the plate's index, so pan1 always gets three of food01, pan2 five
			// of food02 and pan3 four of food03.
			GameObject b = boxes[i - 1] = make("box", prefabs, 0, 0);
			box(b, 2.4f, 1f, -0.5f);
			b.AddComponent<tk2dUIItem>();
			for (int j = 1; j <= counts[i - 1]; j++) {
				// Foods are centred in the box 0.45 apart: with 3 they sit at -0.45, 0 and 0.45,
				// and with 4 at -0.675, -0.225, 0.225 and 0.675.
				GameObject f = make("food", b, (j - (counts[i - 1] + 1) / 2f) * 0.45f, 0);
				Food food = f.AddComponent<Food>();
				// These references point outside the box, and Clone only remaps references into
				// the copied tree, so every copied food still refers to these two templates.
				food.smokeInstantiate = smoke;
				food.scoreInstantiate = score;
				sprite(f, foodSprites[i - 1], j);
				f.AddComponent<MeshCollider>().sharedMesh = mesh;
				item(f, f, "onTouch", "onRelease");
			}
		}

		// The grill: a closed box thick in z, so food resting on it is inside it.
		GameObject fence = make("fence", r, -1.2f, 1.2f);
		fence.AddComponent<Fence>();
		sprite(fence, "bb_fence");
		// The two corner points span 5.2 by 2.8 units around the fence's position and 4 units in
		// depth.
		fence.AddComponent<MeshCollider>().sharedMesh = new Mesh { vertices = new Vector3[] { new Vector3(-2.6f, -1.4f, -2), new Vector3(2.6f, 1.4f, 2) } };

		GameObject stoveObject = make("stove", r, -1.2f, -2.6f);
		Stove stove = stoveObject.AddComponent<Stove>();
		stoveObject.AddComponent<tk2dUIItem>();
		GameObject[] pans = new GameObject[3];
		for (int i = 1; i <= 3; i++) {
			// Pans sit 2.6 apart at local x -2.6, 0 and 2.6, which is world x -3.8, -1.2 and 1.4
			// under the stove.
			pans[i - 1] = make("pan" + i, stoveObject, (i - 2) * 2.6f, 0);
			pans[i - 1].AddComponent<Plate>().foods = new GameObject[5];
			sprite(pans[i - 1], "bb_pan");
		}
		stove.item1 = pans[0];
		stove.item2 = pans[1];
		stove.item3 = pans[2];

		GameObject[] liaos = new GameObject[3];
		for (int i = 1; i <= 3; i++) {
			// Toppings line up at x 3.4, 4.1 and 4.8 and are named onLiao1 to onLiao3.
			GameObject l = liaos[i - 1] = make("liao" + i, r, 2.7f + i * 0.7f, -2.6f, -0.5f);
			l.AddComponent<Liao>().liaoName = "onLiao" + i;
			sprite(l, "bb_liao" + i);
			// The trigger's 2 units of depth around the topping's z of -0.5 reach from -1.5 to
			// 0.5, covering the foods near z 0.
			box(l, 0.5f, 0.8f, 0, 2).isTrigger = true;
			item(l, null);
			l.AddComponent<tk2dUIDragItem>();
		}

		GameObject right = make("PanelRight", r, 4, 2);
		PanelRight panelRight = right.AddComponent<PanelRight>();
		panelRight.dones = new GameObject[4];
		panelRight.foods = new GameObject[5];
		for (int i = 1; i <= 4; i++) {
			// The first done sits apart at x -1.4 and is the only one with an enabled collider.
			// For the four, z goes -1, -0.75, -0.5 and -0.25.
			GameObject d = panelRight.dones[i - 1] = make("done", right, i == 1 ? -1.4f : 0.8f, -0.8f * (i - 1), -1.25f + 0.25f * i);
			sprite(d, "bb_done");
			box(d, 1.8f, 1.8f).enabled = i == 1;
			make("hand1", d, -0.9f, 0).AddComponent<MeshRenderer>();
			make("hand2", d, 0.9f, 0).AddComponent<MeshRenderer>();
		}
		panelRight.tip = make("tip", right, -1.4f, 1.2f, -1.2f);
		sprite(panelRight.tip, "bb_tip");
		panelRight.panel_resultInstantiate = result(prefabs);

		GameObject hand = make("hand", r, 0, 0, -1);
		sprite(hand, "bb_hand");
		hand.AddComponent<tk2dSpriteAnimator>();
		hand.SetActive(false);

		PanelGame panelGame = make("PanelGame", r, 0, 0).AddComponent<PanelGame>();
		panelGame.stove = stove;
		panelGame.fence = fence;
		panelGame.boxInstantiate = boxes;
		panelGame.roundTime = 60;
		panelGame.panelRight = right;
		panelGame.liaos = liaos;
		panelGame.hand = hand;
		// With PanelRight at (4, 2, 0), unrotated and unscaled, this is world (2.6, 2, -1), the
		// position of the first done, and it is handed to the guide food.
		panelGame.done1V3 = right.transform.TransformPoint(new Vector3(-1.4f, 0, -1));
	}

	static GameObject result(GameObject prefabs) {
		GameObject dish = make("dish", prefabs, 0, 0);
		sprite(dish, "bb_dish");
		label(make("num", dish, 1.2f, -0.4f, -0.1f), "");
		GameObject panel = make("PanelResult", prefabs, 0, 0, -4);
		PanelResult result = panel.AddComponent<PanelResult>();
		sprite(panel, "bb_result");
		result.plateInstantiate = dish;
		result.color = new Color(1, 1, 1, 1);
		result.plates = new GameObject[6];
		for (int i = 1; i <= 6; i++) {
			// Six result rows step down by 0.92 from y 2.4 to -2.2 at x 2.6, each with an empty
			// num label.
			result.plates[i - 1] = make("plate" + i, panel, 2.6f, 2.4f - 0.92f * (i - 1), -0.1f);
			label(make("num", result.plates[i - 1], 0.6f, 0), "");
		}
		GameObject scroll = make("scroll", panel, -2, 2.8f, -0.1f);
		result.scrollableArea = scroll.AddComponent<tk2dUIScrollableArea>();
		// The visible length equals the background's height of 5.6, and the background, centred at
		// -2.8, spans content y 0 to -5.6.
		result.scrollableArea.VisibleAreaLength = 5.6f;
		result.content = make("content", scroll, 0, 0);
		GameObject background = make("background", result.content, 0, -2.8f, 0.05f);
		box(background, 4, 5.6f);
		item(background, panel, "onTouchDown");
		result.text = make("text", panel, 0, -3.2f, -0.5f);
		sprite(result.text, "bb_text");
		box(result.text, 3.6f, 1f);
		tk2dButton button = result.text.AddComponent<tk2dButton>();
		button.targetObject = panel;
		button.messageName = "onText";
		result.buttonRetry = make("buttonRetry", panel, 3.2f, -3f, -0.5f);
		sprite(result.buttonRetry, "bb_retry");
		box(result.buttonRetry, 1.2f, 0.8f);
		item(result.buttonRetry, panel, click: "onRetry");
		result.role1 = make("role1", panel, -4, -2.4f, -0.2f);
		sprite(result.role1, "bb_role1");
		result.role1.AddComponent<tk2dSpriteAnimator>();
		result.tx = make("tx", panel, 2.6f, 2.4f, -0.3f);
		sprite(result.tx, "bb_tx");
		result.tx.SetActive(false);
		result.star = sprite(make("star", make("stars", panel, 3.9f, 2.4f, -0.2f), 0, 0), "bb_star");
		return panel;
	}
}
