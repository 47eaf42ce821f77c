/*
 * Makes a sprite act as an unlabeled on-screen button whose action is chosen by num: it toggles
 * abilities, picks projectiles, buys upgrades with gold, pauses, loads scenes, and cycles or saves
 * the language. All state lives on other scene objects found by name on each click. These are
 * mainly the player component, the ddo object's ddobj counters and gold, and TextMesh labels whose
 * text is parsed as numbers or language codes. Each num value has its own branch, so one instance
 * runs one action per click. Pause buttons 50 and 52 switch the buttom_game components on the
 * resume objects on or off.
 */
using UnityEngine;
using SmartLocalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class buttom_game : MonoBehaviour {

	/// <summary>
	/// Selects the action. The values handled are 1–5, 50–52, 61, 62, 70, 100 and 101–106; any
	/// other value makes the button do nothing.
	/// </summary>
	public int num;
	/// <summary>
	/// Projectile object that buttons 3, 4 and 5 assign to the player's bullet1.
	/// </summary>
	public GameObject s;
	/// <summary>
	/// Holds the player's speedstrel, saved when ability 1 is switched on and restored when it is
	/// switched off. It is kept per instance and starts at 0.
	/// </summary>
	float sps;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		// Maps the sprite's world bounds to GUI pixels, assuming an orthographic main camera
		// centered on the world origin. GUI y runs down from the top, which is why the value is
		// subtracted from Screen.height. Example: orthographicSize 5 and aspect 2 (20×10 world
		// units), screen 800×400, and a 2×2 sprite at the origin give x = (0−1+10)·800/20 = 360, y
		// = 400 − (0+1+5)·40 = 160, and a size of 80×80.
		if (GUI.Button(new Rect
						   (
								(
									transform.position.x - renderer.bounds.size.x/2 + Camera.main.aspect * Camera.main.orthographicSize
								) * (Screen.width/(Camera.main.aspect*2*Camera.main.orthographicSize))

								, Screen.height - (transform.position.y + renderer.bounds.size.y/2 + Camera.main.orthographicSize)*(Screen.height/(2*Camera.main.orthographicSize))

								, Screen.width * renderer.bounds.size.x / (Camera.main.aspect*2*Camera.main.orthographicSize)

								, Screen.height * renderer.bounds.size.y / (2*Camera.main.orthographicSize)
							),
					   string.Empty,
					   string.Empty
			  			))
		{
			// This toggle works only while the text_2 counter is above zero, and int.Parse throws
			// if that label is not an integer. Whether the menu_2ob sprite is visible is the
			// on/off state.
			if (num == 1 && int.Parse(GameObject.Find("text_2").GetComponent<TextMesh>().text)>0){
				if (!GameObject.Find("menu_2ob").GetComponent<SpriteRenderer>().enabled){
					GameObject.Find("player").GetComponent<player>().sposob = 0;
					// The current speed must be saved before it is overwritten with 15, or
					// switching off could not restore it.
					sps = GameObject.Find("player").GetComponent<player>().speedstrel;
					GameObject.Find("player").GetComponent<player>().speedstrel =15;
					GameObject.Find("menu_2ob").GetComponent<SpriteRenderer>().enabled = true;
				}
				else{
					Debug.Log(sps);
					GameObject.Find("player").GetComponent<player>().speedstrel = sps;
					GameObject.Find("menu_2ob").GetComponent<SpriteRenderer>().enabled = false;
					// Switching off restores both the shot speed and the ruki animator speed from
					// the saved value.
					GameObject.Find("ruki").GetComponent<Animator>().speed = sps;
				}
					
			}
			// A second toggle, gated by the text_3 counter. The visibility of menu_3ob again holds
			// the state, and multiarrow follows it.
			if (num == 2 && int.Parse(GameObject.Find("text_3").GetComponent<TextMesh>().text)>0){
				if (!GameObject.Find("menu_3ob").GetComponent<SpriteRenderer>().enabled){
					GameObject.Find("player").GetComponent<player>().sposob = 0;
					GameObject.Find("player").GetComponent<player>().multiarrow = true;
					GameObject.Find("menu_3ob").GetComponent<SpriteRenderer>().enabled = true;
				}
				else{
					GameObject.Find("player").GetComponent<player>().multiarrow = false;
					GameObject.Find("menu_3ob").GetComponent<SpriteRenderer>().enabled = false;
				}
			}

			// Projectile choices 3, 4 and 5 exclude each other. Each sets bullet1 to s and nst to
			// 2, 1 or 0, lights only its own menu_4ob, menu_5ob or menu_6ob sprite, and shows its
			// hand model by scaling the other models to zero. Choice 5 needs no counter.
			if (num == 3 && int.Parse(GameObject.Find("text_4").GetComponent<TextMesh>().text)>0){
				GameObject.Find("player").GetComponent<player>().bullet1 = s;
				GameObject.Find("player").GetComponent<player>().nst = 2;
				GameObject.Find("menu_4ob").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("menu_5ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("menu_6ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("strela_ruki2").transform.localScale = new Vector3(1,1,1);
				GameObject.Find("fire_ruki").transform.localScale = new Vector3(0,0,0);
			}
			if (num == 4 && int.Parse(GameObject.Find("text_5").GetComponent<TextMesh>().text)>0){
				GameObject.Find("player").GetComponent<player>().bullet1 = s;
				GameObject.Find("player").GetComponent<player>().nst = 1;
				GameObject.Find("menu_4ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("menu_5ob").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("menu_6ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("strela_ruki2").transform.localScale = new Vector3(0,0,0);
				GameObject.Find("fire_ruki").transform.localScale = new Vector3(0.15f,0.3f,0);
			}
			if (num == 5){
				GameObject.Find("player").GetComponent<player>().bullet1 = s;
				GameObject.Find("player").GetComponent<player>().nst = 0;
				GameObject.Find("menu_4ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("menu_5ob").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("menu_6ob").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("strela_ruki2").transform.localScale = new Vector3(0,0,0);
				GameObject.Find("fire_ruki").transform.localScale = new Vector3(0,0,0);
			}
			if (num == 100)
			{
				Application.LoadLevel("game");
			}
			//Покупка прокачки в меню
			if (num == 101 && int.Parse(GameObject.Find("money1").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				// A purchase is allowed only when the price in money1 is no more than the number
				// in money7's text; the gold is then taken from ddobj. After st2 is raised, the
				// new price is 2·(int)(15 + (st2−2)/5·(40 + st2−2)). For st2 = 7 that is 2·(15 +
				// 1·45) = 120.
				int price = int.Parse(GameObject.Find("money1").GetComponent<TextMesh>().text);
				GameObject.Find("ddo").GetComponent<ddobj>().st2++;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money1").GetComponent<TextMesh>().text = ((int)(15.0f + (GameObject.Find("ddo").GetComponent<ddobj>().st2 - 2) / 5.0f * (40 + (GameObject.Find("ddo").GetComponent<ddobj>().st2 - 2))) * 2).ToString();
			}
			if (num == 102 && int.Parse(GameObject.Find("money2").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				// Buttons 102, 103, 104 and 106 follow the same pattern, each with its own stat
				// and offset: st1−9, sp1−4 with doubling, sp2−14, and stat2−27. For st1 = 14 the
				// money2 price becomes 15 + 5/5·45 = 60.
				int price = int.Parse(GameObject.Find("money2").GetComponent<TextMesh>().text);
				GameObject.Find("ddo").GetComponent<ddobj>().st1++;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money2").GetComponent<TextMesh>().text = ((int)(15.0f + (GameObject.Find("ddo").GetComponent<ddobj>().st1 - 9) / 5.0f * (40 + (GameObject.Find("ddo").GetComponent<ddobj>().st1 - 9)))).ToString();
			}
			if (num == 103 && int.Parse(GameObject.Find("money3").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				int price = int.Parse(GameObject.Find("money3").GetComponent<TextMesh>().text);
				GameObject.Find("ddo").GetComponent<ddobj>().sp1++;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money3").GetComponent<TextMesh>().text = ((int)(15.0f + (GameObject.Find("ddo").GetComponent<ddobj>().sp1 - 4) / 5.0f * (40 + (GameObject.Find("ddo").GetComponent<ddobj>().sp1 - 4))) * 2).ToString();
			}
			if (num == 104 && int.Parse(GameObject.Find("money4").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				int price = int.Parse(GameObject.Find("money4").GetComponent<TextMesh>().text);
				GameObject.Find("ddo").GetComponent<ddobj>().sp2++;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money4").GetComponent<TextMesh>().text = ((int)(15.0f + (GameObject.Find("ddo").GetComponent<ddobj>().sp2 - 14) / 5.0f * (40 + (GameObject.Find("ddo").GetComponent<ddobj>().sp2 - 14)))).ToString();
			}
			if (num == 105 && int.Parse(GameObject.Find("money5").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				int price = int.Parse(GameObject.Find("money5").GetComponent<TextMesh>().text);
				// stat1 rises in steps of 0.14, and 0.14·7.15 ≈ 1.001, so the scaled term climbs
				// about one per purchase, like the integer stats. At stat1 = 1.2 the term is 5.005
				// and the price is (int)(15 + 1.001·45.005) = 60.
				GameObject.Find("ddo").GetComponent<ddobj>().stat1 += 0.14f;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money5").GetComponent<TextMesh>().text = ((int)(15.0 + (GameObject.Find("ddo").GetComponent<ddobj>().stat1 - 0.5) * 7.15 / 5.0 * (40.0 + (GameObject.Find("ddo").GetComponent<ddobj>().stat1 - 0.5) * 7.15))).ToString();
			}
			if (num == 106 && int.Parse(GameObject.Find("money6").GetComponent<TextMesh>().text) <= int.Parse(GameObject.Find("money7").GetComponent<TextMesh>().text))
			{
				int price = int.Parse(GameObject.Find("money6").GetComponent<TextMesh>().text);
				GameObject.Find("ddo").GetComponent<ddobj>().stat2++;
				GameObject.Find("ddo").GetComponent<ddobj>().gold -= price;
				GameObject.Find("money6").GetComponent<TextMesh>().text = ((int)(15.0f + (GameObject.Find("ddo").GetComponent<ddobj>().stat2 - 27f) / 5.0f * (40f + (GameObject.Find("ddo").GetComponent<ddobj>().stat2 - 27f)))).ToString();
			}
			//конец
			
			//пауза в игре, меню
			if (num == 50)
			{
				// Hides both resume sprites and disables their buttom_game components, so their
				// OnGUI buttons are no longer drawn or clickable. Button 52 turns both back on.
				GameObject.Find("resume_play").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("resume_play").GetComponent<buttom_game>().enabled = false;
				GameObject.Find("resume_back").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("resume_back").GetComponent<buttom_game>().enabled = false;
			}
			if (num == 51)
			{
				Application.LoadLevel("menu_up");
			}
			if (num == 52)
			{
				GameObject.Find("resume_play").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("resume_play").GetComponent<buttom_game>().enabled = true;
				GameObject.Find("resume_back").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("resume_back").GetComponent<buttom_game>().enabled = true;
			}
			//конец
			
			//запись языка
			if (num == 61)
			{
				BinaryFormatter bf = new BinaryFormatter();
				Lang lng = new Lang();
				// Serializes a Lang object holding the current langb text to lang.dat in
				// persistent storage. The file is closed before the scene changes.
				FileStream file = File.OpenWrite(Application.persistentDataPath + "/lang.dat");
				lng.lng = GameObject.Find("langb").GetComponent<TextMesh>().text;
				bf.Serialize(file, lng);
				file.Close();
				Application.LoadLevel("menu_up");
			}
			if (num == 62)
			{
				// Steps through the fixed cycle en, ru, es, ar, hi, pt, fr, ko, it, uk, be, ja, de
				// and back to en. bLoad allows at most one ChangeLanguage per click, and a label
				// that matches none of these codes changes nothing.
				bool bLoad = false;
				LanguageManager languageManager = LanguageManager.Instance;
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "en" && bLoad == false)
				{
					languageManager.ChangeLanguage("ru");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "ru" && bLoad == false)
				{
					languageManager.ChangeLanguage("es");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "es" && bLoad == false)
				{
					languageManager.ChangeLanguage("ar");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "ar" && bLoad == false)
				{
					languageManager.ChangeLanguage("hi");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "hi" && bLoad == false)
				{
					languageManager.ChangeLanguage("pt");
					bLoad = true;
				}
				
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "pt" && bLoad == false)
				{
					languageManager.ChangeLanguage("fr");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "fr" && bLoad == false)
				{
					languageManager.ChangeLanguage("ko");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "ko" && bLoad == false)
				{
					languageManager.ChangeLanguage("it");
					bLoad = true;
				}
				
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "it" && bLoad == false)
				{
					languageManager.ChangeLanguage("uk");
					bLoad = true;
				}

				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "uk" && bLoad == false)
				{
					languageManager.ChangeLanguage("be");
					bLoad = true;
				}
				
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "be" && bLoad == false)
				{
					languageManager.ChangeLanguage("ja");
					bLoad = true;
				}
				
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "ja" && bLoad == false)
				{
					languageManager.ChangeLanguage("de");
					bLoad = true;
				}
				
				if (GameObject.Find("langb").GetComponent<TextMesh>().text == "de" && bLoad == false)
				{
					languageManager.ChangeLanguage("en");
					bLoad = true;
				}
				// langb is refilled from the new language's lng entry. That text is read as a code
				// on the next click and by the save button 61, so each language's lng value has to
				// be its own code for the cycle to continue.
				GameObject.Find("playb").GetComponent<TextMesh>().text = languageManager.GetTextValue("play");
				GameObject.Find("langb").GetComponent<TextMesh>().text = languageManager.GetTextValue("lng");
			}
			//конец
			
			if (num == 70)
			{
				Application.LoadLevel("main");
			}
		}
	}
}
