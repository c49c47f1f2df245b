using UnityEngine;

/// <summary>
/// The game's strings: line N of the "language" text resource is string id N, read once.
/// </summary>
public static class LanguageScript {

	static string[] lines;

	public static string get_string(int id) {
		if(lines == null) {
			lines = Resources.Load<TextAsset>("language").text.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				lines[i] = lines[i].TrimEnd('\r');
			}
		}
		return lines[id];
	}

	public static string GetLowerString(int id) {
		return get_string(id).ToLower();
	}
}
