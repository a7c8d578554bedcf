/*
 * Looks up display text by key; the Localization resource is parsed once on first use, and unknown
 * keys come back unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public static class XLocalization {

	static Dictionary<string, string> texts;

	public static string Get (string key) {
		if(texts == null){
			texts = new Dictionary<string, string>();
			TextAsset table = (TextAsset)Resources.Load("Localization");
			foreach(string line in table.text.Split('\n')){
				int i = line.IndexOf('=');
				// Splits at the first '=', so values may contain '='; lines with no key are
				// skipped, a repeated key keeps its last value, and Trim drops a trailing '\r'.
				if(i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).Trim();
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
