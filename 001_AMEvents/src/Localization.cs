/*
 * Looks up texts by key in a key=value text resource read on first use; an unknown key comes back
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localization {

	static Dictionary<string, string> texts;

	public static string getText(string key) {
		if(texts == null) load();
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	static void load() {
		texts = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("localization") as TextAsset;
		if(asset == null) return;
		foreach(string line in asset.text.Split('\n')) {
			int i = line.IndexOf('=');
			// Trimming also strips the \r of CRLF lines; lines without '=' or starting with it are
			// skipped, and a repeated key keeps its last value.
			if(i > 0) texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
	}

}
