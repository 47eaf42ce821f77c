/*
 * The Unity player's part: opens the main scene, then reads commands from standard input, one a
 * line, and prints the screen after each: click NAME, click X Y, wait S, load SCENE.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	const float Step = 1 / 60f;

	static void Main () {
		string saves = Environment.GetEnvironmentVariable("GAME_SAVES");
		if (saves != null) Application.persistentDataPath = saves;
		Scenes.Register();
		Engine.Open("main");
		Engine.Frame(Step);
		Print();
		for (string line; (line = Console.ReadLine()) != null; ) Run(line);
	}

	public static void Run (string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string level = Application.loadedLevelName;
		if (word.Length == 2 && word[0] == "click") {
			// The first object of that name seen on screen, else the first of that name.
			GameObject target = Engine.Objects.Where(o => o.name == word[1]).OrderBy(o => OnScreen(o) ? 0 : 1).FirstOrDefault();
			if (target == null) {
				Console.WriteLine("no object " + word[1]);
				return;
			}
			Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
			Engine.Click(p.x, p.y);
			Engine.Frame(Step);
		} else if (word.Length == 3 && word[0] == "click") {
			Engine.Click(Number(word[1]), Number(word[2]));
			Engine.Frame(Step);
		} else if (word.Length == 2 && word[0] == "wait") {
			for (int i = (int)Math.Round(Number(word[1]) / Step); i > 0; i--) Engine.Frame(Step);
		} else if (word.Length == 2 && word[0] == "load") {
			Application.LoadLevel(word[1]);
			Engine.Frame(Step);
		} else {
			Console.WriteLine("commands: click NAME, click X Y, wait S, load SCENE");
			return;
		}
		// A scene that has just opened is shown after its first frame, as the player draws it.
		if (Application.loadedLevelName != level) Engine.Frame(Step);
		Print();
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static bool OnScreen (GameObject o) {
		Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	// The level's name, then each object that shows something: name, position and text.
	static void Print () {
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject o in Engine.Objects) {
			Renderer r = o.renderer;
			TextMesh label = o.GetComponent<TextMesh>();
			GUIText guiText = o.GetComponent<GUIText>();
			string text = label != null ? " " + label.text : guiText != null ? " " + guiText.text : "";
			if ((r != null && r.enabled && r.bounds.size.x != 0 && r.bounds.size.y != 0) || label != null || guiText != null)
				Console.WriteLine("  " + o.name + " " + o.transform.position + text);
		}
	}
}
