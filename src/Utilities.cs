using System.Collections;
using System.IO;
using UnityEngine;

public class Utilities {
	private static IDictionary languages;

	/// <summary>
	/// The text of the key in the active user's language, from StreamingAssets/localization.json, read once.
	/// </summary>
	public static string getLocalizedMessage (string key) {
		if (languages == null) {
			string path = Path.Combine (Application.streamingAssetsPath, "localization.json");
			languages = (IDictionary) MiniJSON.Json.Deserialize (File.ReadAllText (path));
		}
		return (string) ((IDictionary) languages [GameState.Instance.ActiveUserLanguage]) [key];
	}
}
