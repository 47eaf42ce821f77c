using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SmartLocalization;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor and Dispose bracket every test with
/// its own save directory.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// The game writes lang.dat and scores.dat here once persistentDataPath points at it.
	/// </summary>
	readonly string saves = Directory.CreateTempSubdirectory().FullName;

	public GameTests () {
		// This must be set before Engine.Open, or the first frame would read and write saves
		// elsewhere.
		Application.persistentDataPath = saves;
		Scenes.Register();
	}

	public void Dispose () {
		// The delete is recursive, so the save files written during the test go with the
		// directory.
		Directory.Delete(saves, true);
	}

	// Opens the game as the host does and runs its first frame.
	static void Start () {
		Engine.Open("main");
		Host.Run("wait 0.02");
	}

	static string Text (string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	static bool Lit (string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().enabled; }
	static ddobj Ddo { get { return GameObject.Find("ddo").GetComponent<ddobj>(); } }
	static player Player { get { return GameObject.Find("player").GetComponent<player>(); } }
	static int Count (string name) { return Engine.Objects.Count(o => o.name == name); }

	/// <summary>
	/// Console output is redirected only while run executes, and the finally block restores it even
	/// when run throws; callers split the captured text on '\n' to match whole lines.
	/// </summary>
	static string Log (Action run) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { run(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	// A monster's hp once it has come in (its Start sets its size), else -1.
	static float Hp (GameObject body) {
		// The hit body is a child object, and the monster scripts sit on its parent.
		GameObject root = body.transform.parent.gameObject;
		monster1 m1 = root.GetComponent<monster1>();
		monster2 m2 = root.GetComponent<monster2>();
		monster3 m3 = root.GetComponent<monster3>();
		// A size above zero means the monster's Start has run; before that the monster is reported
		// as -1, so Target skips it.
		if (m1 != null && m1.size > 0) return m1.hp;
		if (m2 != null && m2.size > 0) return m2.hp;
		if (m3 != null && m3.size > 0) return m3.hp;
		return -1;
	}

	// A monster that has come in and lives, near enough to hit.
	static GameObject Target () {
		// Only monsters strictly between x = -12 and x = 5 count, as a range the player can reach.
		return Engine.Objects.FirstOrDefault(o => o.name == "body" && Hp(o) >= 0 && o.transform.position.x < 5 && o.transform.position.x > -12);
	}

	// Clicks above the point by what the arrow drops on its way there, as a player aims.
	static void Aim (Vector3 p) {
		// d is the offset from the player to the point, and aim starts as that same offset.
		Vector3 d = p - GameObject.Find("player").transform.position, aim = d;
		for (int i = 0; i < 4; i++) {
			// The flight time is the horizontal distance over the horizontal share of the launch
			// speed stat2 (stat2 · aim.x / |aim|), and the aim point is then raised by g·t²/2 with
			// g = 9.8; four passes let the guess settle. With d = (10, 0) and stat2 = 28, the
			// first pass gives t ≈ 0.357 and a rise of about 0.625, and the second gives t ≈ 0.358
			// and a rise of about 0.627.
			float t = d.x * (float)Math.Sqrt(aim.x * aim.x + aim.y * aim.y) / aim.x / Ddo.stat2;
			aim = d + new Vector3(0, 4.9f * t * t, 0);
		}
		Vector3 s = Camera.main.WorldToScreenPoint(aim + GameObject.Find("player").transform.position);
		Host.Run("click " + s.x + " " + s.y);
	}

	// Shoots level ahead and gives the arrow's angle a moment later.
	static float Level (string arrow) {
		// The click target is 10 units to the right of the player at the same height.
		Vector3 s = Camera.main.WorldToScreenPoint(GameObject.Find("player").transform.position + new Vector3(10, 0, 0));
		// A snapshot of the existing objects lets the next query pick out only the arrow this
		// click spawned; First throws if no new arrow appeared.
		GameObject[] before = Engine.Objects.ToArray();
		Host.Run("click " + s.x + " " + s.y);
		GameObject shot = Engine.Objects.First(o => o.name == arrow && !before.Contains(o));
		Host.Run("wait 0.1");
		// Callers accept 270–360, meaning the arrow's nose has turned below level 0.1 s after
		// launch.
		return shot.transform.eulerAngles.z;
	}

	static GameObject WaitForTarget () {
		// This waits at most 600 steps of 0.1 s, which is 60 s of game time, and it can still
		// return null.
		for (int i = 0; i < 600 && Target() == null; i++) Host.Run("wait 0.1");
		return Target();
	}

	[Fact]
	public void First_start_saves_english () {
		Start();
		// With no lang.dat, the first frame writes one and falls back to English.
		Assert.True(File.Exists(Path.Combine(saves, "lang.dat")));
		Assert.Equal("Play", LanguageManager.Instance.GetTextValue("play"));
		Assert.Equal("en", Text("langb"));
	}

	[Fact]
	public void Language_button_cycles_and_ignores_unknown_codes () {
		Start();
		Host.Run("click langb");
		Assert.Equal("ru", Text("langb"));
		Assert.Equal("Играть", Text("playb"));
		// After ru the button steps through this order and ends back on en.
		string[] cycle = { "es", "ar", "hi", "pt", "fr", "ko", "it", "uk", "be", "ja", "de", "en" };
		foreach (string code in cycle) {
			Host.Run("click langb");
			Assert.Equal(code, Text("langb"));
		}
		Assert.Equal("Play", Text("playb"));
		// A code that is not in the cycle makes the next click reset to en.
		GameObject.Find("langb").GetComponent<TextMesh>().text = "xx";
		Host.Run("click langb");
		Assert.Equal("en", Text("langb"));
		Assert.Equal("Play", Text("playb"));
	}

	[Fact]
	public void Play_saves_the_language_and_opens_the_menu () {
		Start();
		// Six clicks from en run through ru, es, ar, hi, pt and fr, ending on fr.
		for (int i = 0; i < 6; i++) Host.Run("click langb");
		Host.Run("click playb");
		Assert.Equal("menu_up", Application.loadedLevelName);
		// Reopening main reads the language that playb saved.
		Start();
		Assert.Equal("fr", Text("langb"));
		Assert.Equal("Jouer", Text("playb"));
	}

	[Fact]
	public void Menu_creates_defaults_and_shows_them () {
		Start();
		// The captured log covers the click and one second of menu time; exactly one "interstitial
		// shown" line must appear.
		string log = Log(() => { Host.Run("click playb"); Host.Run("wait 1"); });
		Assert.True(File.Exists(Path.Combine(saves, "scores.dat")));
		Assert.Equal(new[] { "3", "10", "5", "15", "0.5", "28" }, new[] { "t1", "t2", "t3", "t4", "t5", "t6" }.Select(Text));
		// The default prices are 19, 9, 9, 1, 3 and 9, and the gold shown in money7 starts at 0.
		Assert.Equal(new[] { "19", "9", "9", "1", "3", "9", "0" }, Enumerable.Range(1, 7).Select(i => Text("money" + i)));
		Assert.Equal("1 LEVEL", Text("lvl"));
		Assert.Single(log.Split('\n'), line => line == "interstitial shown");
		Assert.Equal(11.4f, Camera.main.orthographicSize, 3);
		// The menu sits one orthographic half-height (11.4) below the camera centre.
		Assert.Equal(-11.4f, GameObject.Find("menu").transform.position.y, 3);
		Assert.Equal(-7.5f, GameObject.Find("c3").transform.localPosition.y);
		Assert.True(GameObject.Find("c3").transform.localPosition.x < 0);
		Assert.True(GameObject.Find("c1").transform.localPosition.x > -10);
	}

	[Fact]
	public void Saveload_saves_on_later_entries () {
		Start();
		Host.Run("click playb");
		// The first menu entry after a start only loads, while a later entry saves. Gold set now
		// is therefore written by the back-then-playb round trip and read after the restart.
		Ddo.gold = 50;
		Host.Run("click back");
		Host.Run("click playb");
		Start();
		Host.Run("click playb");
		Assert.Equal(50, Ddo.gold);
		Assert.Equal("50", Text("money7"));
	}

	[Fact]
	public void Buying_raises_the_stat_and_renews_the_price () {
		Start();
		Host.Run("click playb");
		Ddo.gold = 1000;
		// One frame passes so the menu sees the new gold before any buy click.
		Host.Run("wait 0.02");
		string[] prices = new string[6];
		for (int i = 1; i <= 6; i++) {
			Host.Run("click buy" + i);
			prices[i - 1] = Text("money" + i);
		}
		// Each buy raises its stat by one step and shows a higher price. The gold taken is the old
		// default price, as the arithmetic on gold checks.
		Assert.Equal(new[] { "62", "31", "62", "31", "23", "31" }, prices);
		Assert.Equal(new[] { 4, 11, 6, 16 }, new[] { Ddo.st2, Ddo.st1, Ddo.sp1, Ddo.sp2 });
		Assert.Equal(0.64f, Ddo.stat1, 4);
		Assert.Equal(29, Ddo.stat2);
		Assert.Equal(1000 - 19 - 9 - 9 - 1 - 3 - 9, Ddo.gold);
	}

	[Fact]
	public void Too_little_gold_buys_nothing () {
		Start();
		Host.Run("click playb");
		// 18 is one short of buy1's price of 19, so neither the stat nor the gold changes.
		Ddo.gold = 18;
		Host.Run("wait 0.02");
		Host.Run("click buy1");
		Assert.Equal(3, Ddo.st2);
		Assert.Equal(18, Ddo.gold);
	}

	[Fact]
	public void Scene_buttons_open_their_scenes () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		Assert.Equal("game", Application.loadedLevelName);
		Host.Run("click pause");
		Host.Run("click resume_back");
		Assert.Equal("menu_up", Application.loadedLevelName);
		Host.Run("click back");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void Battle_is_won_and_pays () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		// Turning rapid fire on and waiting 25 s lets monsters reach the castle and damage it.
		Host.Run("click ability1");
		Host.Run("wait 25");
		Assert.True(GameObject.Find("main_casle").GetComponent<stena>().hp < 100);
		int gold = 0;
		for (int i = 0; i < 2000 && Application.loadedLevelName == "game"; i++) {
			// Gold is read every step while the game scene is up, because the text is gone once
			// the scene returns to the menu.
			gold = int.Parse(Text("textgold"));
			GameObject target = Target();
			if (target != null) Aim(target.transform.position);
			Host.Run("wait 0.1");
		}
		Assert.Equal("menu_up", Application.loadedLevelName);
		Assert.True(gold > 0);
		// The gold banked into ddo on return must equal the last gold shown in battle.
		Assert.Equal(gold, Ddo.gold);
		Assert.Equal(2, Ddo.lvl);
		Assert.Equal("2 LEVEL", Text("lvl"));
	}

	[Fact]
	public void Fire_arrow_hits_once_per_reload () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		GameObject body = WaitForTarget();
		float hp = Hp(body);
		Aim(body.transform.position);
		// The second shot comes before the reload ends, so only one fire arrow exists.
		Aim(body.transform.position);
		Assert.Equal(1, Count("strela3(Clone)"));
		Host.Run("wait 1");
		// The hit must take 2 · 28 / 27 ≈ 2.074 hp off the monster and leave one fire object.
		Assert.Equal(hp - 2 * 28 / 27f, Hp(body), 3);
		Assert.Equal("2", Text("textgold"));
		Assert.Equal(1, Count("fire(Clone)"));
		Host.Run("wait 1");
		Assert.InRange(Level("strela3(Clone)"), 270, 360);
	}

	[Fact]
	public void Explosive_arrow_explodes_on_the_ground () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		// arrow3 selects strela2, and waiting 2.5 s lets the bow reload before the shot.
		Host.Run("click arrow3");
		Host.Run("wait 2.5");
		// The point (-10, -10) is aimed at the ground, so the arrow must explode there instead of
		// hitting a monster.
		Aim(new Vector3(-10, -10, 0));
		Host.Run("wait 2");
		Assert.Equal(0, Count("strela2(Clone)"));
		Assert.Equal(1, Count("exp(Clone)"));
		Host.Run("wait 0.5");
		Assert.InRange(Level("strela2(Clone)"), 270, 360);
	}

	[Fact]
	public void Abilities_toggle_rapid_fire_and_multiarrow () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		Host.Run("click ability1");
		// Rapid fire sets the shot speed to 15. A second click restores 0.5 on both the player and
		// the hands' animator.
		Assert.Equal(15, Player.speedstrel);
		Assert.True(Lit("menu_2ob"));
		Host.Run("click ability1");
		Assert.Equal(0.5f, Player.speedstrel);
		Assert.Equal(0.5f, GameObject.Find("ruki").GetComponent<Animator>().speed);
		Assert.False(Lit("menu_2ob"));
		Host.Run("click ability2");
		Assert.True(Player.multiarrow);
		Assert.True(Lit("menu_3ob"));
		Host.Run("wait 2.5");
		int arrows = Count("strela3(Clone)");
		Host.Run("click 400 400");
		// With multiarrow on, a single click spawns three arrows.
		Assert.Equal(arrows + 3, Count("strela3(Clone)"));
		Host.Run("click ability2");
		Assert.False(Player.multiarrow);
		Assert.False(Lit("menu_3ob"));
	}

	[Fact]
	public void Arrow_buttons_choose_the_arrow () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		Host.Run("click arrow3");
		Assert.Equal("strela2", Player.bullet1.name);
		// nst is 2 for arrow3, 1 for arrow4 and 0 for arrow5, and only the chosen button's
		// highlight is lit.
		Assert.Equal(2, Player.nst);
		Assert.Equal(new[] { true, false, false }, new[] { "menu_4ob", "menu_5ob", "menu_6ob" }.Select(Lit));
		Assert.Equal(1, GameObject.Find("strela_ruki2").transform.localScale.x);
		Host.Run("click arrow4");
		Assert.Equal("strela3", Player.bullet1.name);
		Assert.Equal(1, Player.nst);
		Assert.Equal(new[] { false, true, false }, new[] { "menu_4ob", "menu_5ob", "menu_6ob" }.Select(Lit));
		Assert.Equal(0.3f, GameObject.Find("fire_ruki").transform.localScale.y);
		Host.Run("click arrow5");
		Assert.Equal(0, Player.nst);
		Assert.Equal(new[] { false, false, true }, new[] { "menu_4ob", "menu_5ob", "menu_6ob" }.Select(Lit));
		Assert.Equal(0, GameObject.Find("fire_ruki").transform.localScale.y);
	}

	[Fact]
	public void Counters_of_zero_refuse_abilities_and_arrows () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		// Setting the counters to zero makes every ability and arrow button refuse. The default
		// strela3 stays selected with only menu_6ob lit.
		foreach (string counter in new[] { "text_2", "text_3", "text_4", "text_5" }) GameObject.Find(counter).GetComponent<TextMesh>().text = "0";
		foreach (string button in new[] { "ability1", "ability2", "arrow3", "arrow4" }) Host.Run("click " + button);
		Assert.Equal(0.5f, Player.speedstrel);
		Assert.False(Player.multiarrow);
		Assert.Equal("strela3", Player.bullet1.name);
		Assert.Equal(new[] { false, false, false, false, true }, new[] { "menu_2ob", "menu_3ob", "menu_4ob", "menu_5ob", "menu_6ob" }.Select(Lit));
	}

	[Fact]
	public void Game_bar_and_pause () {
		Start();
		Host.Run("click playb");
		Host.Run("click play");
		// The bar sits on the bottom edge of the view, and its counters start at the menu's first
		// four defaults.
		Assert.Equal(-Camera.main.orthographicSize, GameObject.Find("Menu").transform.position.y);
		Assert.Equal(new[] { "3", "10", "5", "15" }, new[] { "text_2", "text_3", "text_4", "text_5" }.Select(Text));
		Host.Run("click pause");
		Assert.True(Lit("resume_play") && Lit("resume_back"));
		// Pausing shows both resume buttons and enables their click script; resuming hides them
		// and disables it again.
		Assert.True(GameObject.Find("resume_back").GetComponent<buttom_game>().enabled);
		Host.Run("click resume_play");
		Assert.False(Lit("resume_play") || Lit("resume_back"));
		Assert.False(GameObject.Find("resume_play").GetComponent<buttom_game>().enabled);
	}

	[Fact]
	public void Ad_sample_buttons_reach_the_ads () {
		Start();
		// The admob scene is loaded directly instead of through the menus.
		Host.Run("load admob");
		string log = Log(() => {
			foreach (string sample in new[] { "showBanner", "hideBanner", "showMargin", "showMarginAndThenAlign", "showRules", "loadInterstitial" })
				Host.Run("click " + sample);
		});
		Assert.Equal("240 144", GameObject.Find("showBanner").GetComponent<GUIText>().text);
		string[] calls = { "banner shown", "banner hidden", "banner margins: 0.3 0.3", "banner margins: 0.1 0",
			"banner rules: ALIGN_PARENT_BOTTOM", "banner rules: ALIGN_PARENT_LEFT CENTER_VERTICAL", "interstitial shown at once" };
		// The filtered log lines must match these calls, in this exact order.
		Assert.Equal(calls, log.Split('\n').Where(calls.Contains));
	}

	/// <summary>
	/// A serializable type that the game does not expect, so its save files fail to deserialize.
	/// </summary>
	[Serializable]
	class Other {
	}

	[Fact]
	public void Save_files_of_another_type_are_refused () {
		using (FileStream file = File.Create(Path.Combine(saves, "lang.dat"))) new BinaryFormatter().Serialize(file, new Other());
		Engine.Open("main");
		// A lang.dat of the wrong type makes the first frame throw SerializationException, yet
		// playb still opens the menu.
		Assert.Throws<SerializationException>(() => Host.Run("wait 0.02"));
		Host.Run("click playb");
		Assert.Equal("menu_up", Application.loadedLevelName);
		// Start works again because playb overwrote lang.dat with a valid language.
		Start();
		using (FileStream file = File.Create(Path.Combine(saves, "scores.dat"))) new BinaryFormatter().Serialize(file, new Other());
		// A bad scores.dat makes every menu entry throw, including the one after going back.
		Assert.Throws<SerializationException>(() => Host.Run("click playb"));
		Host.Run("click back");
		Assert.Throws<SerializationException>(() => Host.Run("click playb"));
	}
}
