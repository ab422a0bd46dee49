using System.Collections;
using System.IO;
using UnityEngine;

public class Utilities {
	/// <summary>
	/// The text of the key in the active user's language, from StreamingAssets/localization.json.
	/// </summary>
	public static string getLocalizedMessage (string key) {
		string path = Path.Combine (Application.streamingAssetsPath, "localization.json");
		var languages = (IDictionary) MiniJSON.Json.Deserialize (File.ReadAllText (path));
		return (string) ((IDictionary) languages [GameState.Instance.ActiveUserLanguaje]) [key];
	}
}
