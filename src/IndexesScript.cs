using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class IndexesScript {
	/// <summary>
	/// The first page of the unit, from indice.json of the age and language, for example "3_es/indice.json".
	/// </summary>
	public int getPageForUnit (int unit) {
		string path = Path.Combine (Application.persistentDataPath, GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguage + "/indice.json");
		var pages = (IDictionary) MiniJSON.Json.Deserialize (File.ReadAllText (path));
		return Convert.ToInt32 (pages [unit.ToString ()]);
	}

	/// <summary>
	/// The tab colour of the active age, the one the book index highlights with; white for other ages.
	/// </summary>
	public static Color getPestanyaColor () {
		switch (GameState.Instance.ActiveUserAge) {
		case 1:
			return new Color (0f / 255f, 176f / 255f, 163f / 255f, 1);
		case 2:
			return new Color (227f / 255f, 136f / 255f, 158f / 255f, 1);
		case 3:
			return new Color (36f / 255f, 182f / 255f, 198f / 255f, 1);
		case 4:
			return new Color (130f / 255f, 187f / 255f, 73f / 255f, 1);
		case 5:
			return new Color (226f / 255f, 197f / 255f, 151f / 255f, 1);
		case 6:
			return new Color (109f / 255f, 214f / 255f, 218f / 255f, 1);
		default:
			return new Color (1, 1, 1, 1);
		}
	}
}
