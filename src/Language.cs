/*
 * Looks up display text for a key in a fixed English table.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Language {
	static Dictionary<string, string> english = new Dictionary<string, string> {
		{ "Moga_Pocket_Connected", "MOGA Pocket connected" },
		{ "Moga_Pro_Connected", "MOGA Pro connected" },
		{ "Fuel", "Fuel" },
		{ "FullOnly", "Only in the full version" }
	};

	// An unknown key is shown as it is.
	public static string Get(string key) {
		string text;
		return english.TryGetValue(key, out text) ? text : key;
	}

	/// <summary>
	/// The context is ignored, so Get("Fuel", anything) gives "Fuel" like Get("Fuel").
	/// </summary>
	public static string Get(string key, Object context) {
		return Get(key);
	}
}
