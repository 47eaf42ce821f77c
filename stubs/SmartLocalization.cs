/*
 * Stand-in for the Smart Localization plug-in's LanguageManager, with the members the scripts call:
 * one instance, ChangeLanguage(code) reads Localization/<code>.txt (key=value lines) beside the
 * program, and GetTextValue(key) gives the key's text in the current language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization {

	public class LanguageManager {
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance {
			get { return instance ?? (instance = new LanguageManager()); }
		}

		public void ChangeLanguage (string code) {
			texts = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", code + ".txt"))
				.Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		public string GetTextValue (string key) {
			return texts.TryGetValue(key, out string text) ? text : null;
		}
	}
}
