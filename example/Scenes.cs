/*
 * The game's four scenes, built in code as the Unity editor would have laid them out: each object,
 * name, component, field value and prefab that the scripts look up. Missing art is the engine
 * stand-in's blank one-unit square, sized by each object's scale.
 */
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Each key is a name that Engine.Open and Application.LoadLevel accept; the host opens main
	/// first.
	/// </summary>
	public static void Register () {
		Engine.Register("main", MainScene);
		Engine.Register("menu_up", MenuUp);
		Engine.Register("game", Game);
		Engine.Register("admob", Admob);
	}

	static void MainScene () {
		MainCamera(null);
		new GameObject("GameObject3").AddComponent<langload>();
		Button("langb", 62, -3, -2).AddComponent<TextMesh>().text = "en";
		Button("playb", 61, 3, -2).AddComponent<TextMesh>().text = "Play";
		// ddo and the ad object below can outlast a level load (ddobj.Start and DontDestroyOnLoad
		// mark them kept), so these checks stop a return to main from making second copies.
		if (GameObject.Find("ddo") == null) new GameObject("ddo").AddComponent<ddobj>();
		if (GameObject.Find("reclama") == null) new GameObject("reclama").AddComponent<reclama>();
		if (GameObject.Find("AdmobVNTISInterstitialObject") == null) {
			GameObject ads = new GameObject("AdmobVNTISInterstitialObject");
			ads.AddComponent<AdmobVNTIS_Interstitial>();
			Object.DontDestroyOnLoad(ads);
		}
	}

	static void MenuUp () {
		MainCamera(Sprite("background", 0, 0, 40, 24));
		Sprite("menu", 0, -11, 40, 3);
		new GameObject("saveload").AddComponent<saveload>();
		setzn prices = new GameObject("setzn").AddComponent<setzn>();
		prices.t1 = Label("t1", -10, 7, "");
		prices.t2 = Label("t2", -10, 4, "");
		prices.t3 = Label("t3", -10, 1, "");
		prices.t4 = Label("t4", -10, -2, "");
		prices.t5 = Label("t5", -10, -5, "");
		prices.t6 = Label("t6", -10, -8, "");
		prices.g1 = Label("money1", 5, 7, "");
		prices.g2 = Label("money2", 5, 4, "");
		prices.g3 = Label("money3", 5, 1, "");
		prices.g4 = Label("money4", 5, -2, "");
		prices.g5 = Label("money5", 5, -5, "");
		prices.g6 = Label("money6", 5, -8, "");
		prices.gold = Label("money7", 12, 9, "");
		prices.lvl = Label("lvl", -12, 9, "");
		// buy1 to buy6 get num 101 to 106 at y = 10 - 3i: buy1 at 7 beside t1 and money1, down to
		// buy6 at -8 beside t6 and money6.
		for (int i = 1; i <= 6; i++) Button("buy" + i, 100 + i, 0, 10 - 3 * i);
		Button("play", 100, 14, -6);
		Button("back", 70, -14, -6);
		clouds sky = new GameObject("clouds").AddComponent<clouds>();
		sky.c1 = Sprite("c1", 0, 0, 10, 3);
		sky.c2 = Sprite("c2", 0, 0, 10, 3);
		sky.c3 = Sprite("c3", 0, 0, 10, 3);
	}

	static void Game () {
		// Each prefab is built, then taken out of the scene by Engine.Prefab, so it appears only
		// through Instantiate.
		GameObject firearrow = Arrow("strela3");
		firearrow.AddComponent<AudioSource>();
		firearrow.AddComponent<strela3>().fire = Engine.Prefab(Sprite("fire", 0, 0, 0.5f, 0.5f));
		// Part has to run before Engine.Prefab, which removes children with their root; the local
		// x of -0.5 is scaled by the arrow's width 1.5, so the flame sits 0.75 left of the arrow.
		Part(firearrow, Sprite("flame", 0, 0, 0.3f, 0.3f), -0.5f, 0);
		Engine.Prefab(firearrow);
		GameObject exparrow = Arrow("strela2");
		exparrow.AddComponent<strela2>().exp = Engine.Prefab(Sprite("exp", 0, 0, 3, 3));
		Engine.Prefab(exparrow);
		GameObject pulia = Sprite("pulia", 0, 0, 1, 0.3f);
		pulia.AddComponent<poletstreli>();
		Engine.Prefab(pulia);

		MainCamera(Sprite("background", 0, 0, 40, 24));
		menu bar = Sprite("Menu", 0, -11, 40, 3).AddComponent<menu>();
		bar.st1 = Label("text_2", -12, -8, "");
		bar.st2 = Label("text_3", -9, -8, "");
		bar.sp1 = Label("text_4", -6, -8, "");
		bar.sp2 = Label("text_5", -3, -8, "");
		Button("ability1", 1, -12, -9.5f);
		Button("ability2", 2, -9, -9.5f);
		Button("arrow3", 3, -6, -9.5f).GetComponent<buttom_game>().s = exparrow;
		Button("arrow4", 4, -3, -9.5f).GetComponent<buttom_game>().s = firearrow;
		Button("arrow5", 5, 0, -9.5f).GetComponent<buttom_game>().s = firearrow;
		// menu_2ob to menu_6ob sit at x = 3i - 18, that is -12 to 0, under ability1 to arrow5;
		// only menu_6ob, under arrow5, starts shown.
		for (int i = 2; i <= 6; i++) Sprite("menu_" + i + "ob", 3 * i - 18, -10.8f, 2, 0.3f).GetComponent<SpriteRenderer>().enabled = i == 6;
		Sprite("player", -16, -4, 1, 2).AddComponent<player>().bullet1 = firearrow;
		Sprite("ruki", -16, -4, 1, 0.5f).AddComponent<Animator>();
		// Zero scale gives zero bounds, so Host.Print lists neither this nor the next one.
		Sprite("strela_ruki2", -16, -4, 0, 0);
		Sprite("fire_ruki", -16, -4, 0, 0);
		spawn monsters = new GameObject("spawn").AddComponent<spawn>();
		// monster1 reads children 0 and 2, which Monster with 2 parts provides: body, part1,
		// part2.
		GameObject o1 = Monster("monster1", 2), o2 = Monster("monster2", 2), o3 = Monster("monster3", 3);
		monster1 m1 = o1.AddComponent<monster1>();
		m1.die = new Sprite();
		// monster1 adds its speed every frame without deltaTime, so 0.05 is 3 units a second at
		// the host's 60 frames.
		m1.scor = 0.05f;
		m1.pulia = pulia;
		monster2 m2 = o2.AddComponent<monster2>();
		m2.die = new Sprite();
		m2.scor = 0.05f;
		m2.pulia = pulia;
		monster3 m3 = o3.AddComponent<monster3>();
		m3.die = new Sprite();
		m3.scor = 0.05f;
		m3.pulia = pulia;
		// The scripts were added before Prefab, so only instantiated copies start them.
		monsters.o1 = Engine.Prefab(o1);
		monsters.o2 = Engine.Prefab(o2);
		monsters.o3 = Engine.Prefab(o3);
		Sprite("main_casle", -18, -2, 3, 8).AddComponent<stena>();
		Sprite("win", 0, 3, 0, 0);
		Label("textgold", 15, 10, "0");
		Button("pause", 52, 17, 10);
		foreach (GameObject resume in new[] { Button("resume_play", 50, 0, 2), Button("resume_back", 51, 0, -1) }) {
			// A disabled renderer keeps these out of Host.Print, and Engine.Frame never starts or
			// updates a disabled buttom_game.
			resume.GetComponent<SpriteRenderer>().enabled = false;
			resume.GetComponent<buttom_game>().enabled = false;
		}
		GameObject ground = new GameObject("ground") { tag = "ground" };
		ground.transform.position = new Vector3(0, -10.5f, 0);
		ground.transform.localScale = new Vector3(60, 1, 1);
		// No Rigidbody2D: Physics still tests this static floor against any collider that has one.
		ground.AddComponent<BoxCollider2D>();
	}

	static void Admob () {
		MainCamera(null);
		new GameObject("AdmobVNTISObject").AddComponent<AdmobVNTIS>();
		if (GameObject.Find("AdmobVNTISInterstitialObject") == null) new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		// The rows are 1.5 apart and 1 high, so a click lands in at most one sample's box.
		Sample<clickToShowBanner>("showBanner", 3).AddComponent<GUIText>();
		Sample<clickToHideBanner>("hideBanner", 1.5f);
		Sample<clickToShowMargin>("showMargin", 0);
		Sample<clickToShowMarginAndThenAlign>("showMarginAndThenAlign", -1.5f);
		Sample<clickToShowRules>("showRules", -3);
		Sample<clicktoloadinterstitial>("loadInterstitial", -4.5f);
	}

	static GameObject Obj (string name, float x, float y, float width, float height) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		// With one-unit art the scale is the size on screen, the bounds Host.Print checks.
		o.transform.localScale = new Vector3(width, height, 1);
		return o;
	}

	static GameObject Sprite (string name, float x, float y, float width, float height) {
		GameObject o = Obj(name, x, y, width, height);
		o.AddComponent<SpriteRenderer>();
		return o;
	}

	static GameObject Label (string name, float x, float y, string text) {
		GameObject o = Obj(name, x, y, 1, 1);
		o.AddComponent<TextMesh>().text = text;
		return o;
	}

	static GameObject Button (string name, int num, float x, float y) {
		// No collider is added, so the OnMouseDown pass in Engine.Frame never reaches a button.
		GameObject o = Sprite(name, x, y, 2, 2);
		o.AddComponent<buttom_game>().num = num;
		return o;
	}

	static void MainCamera (GameObject img) {
		// The tag is what Camera.main, and so the host's click mapping, looks up.
		GameObject o = new GameObject("Main Camera") { tag = "MainCamera" };
		o.AddComponent<Camera>();
		if (img != null) o.AddComponent<camera>().img = img;
	}

	static GameObject Sample<T> (string name, float y) where T : Component, new() {
		GameObject o = Obj(name, 0, y, 6, 1);
		o.AddComponent<BoxCollider2D>();
		o.AddComponent<T>();
		return o;
	}

	static GameObject Arrow (string name) {
		GameObject o = Sprite(name, 0, 0, 1.5f, 0.2f);
		// The body makes the physics step pull copies down and lets their collider meet ones
		// without a body, such as ground.
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<BoxCollider2D>();
		return o;
	}

	static void Part (GameObject root, GameObject part, float x, float y) {
		part.transform.parent = root.transform;
		// Setting parent keeps the world position, so localPosition is set after it and then
		// scaled by the parent's world scale.
		part.transform.localPosition = new Vector3(x, y, 0);
	}

	// A monster's root, with the body as child 0 and parts up to the index its script uses, each
	// with a trigger collider tagged monster.
	static GameObject Monster (string name, int parts) {
		GameObject root = new GameObject(name);
		root.AddComponent<Animator>();
		root.AddComponent<AudioSource>();
		for (int i = 0; i <= parts; i++) {
			GameObject part = i == 0 ? Sprite("body", 0, 0, 2, 3) : Obj("part" + i, 0, 0, 1, 1);
			part.tag = "monster";
			part.AddComponent<BoxCollider2D>().isTrigger = true;
			// Part i sits 0.3i above the root, and the offset grows with the root when
			// monster1.Start rescales it.
			Part(root, part, 0, i == 0 ? 0 : 0.3f * i);
		}
		return root;
	}
}
