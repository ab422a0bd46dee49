using System.Collections;
using System.Collections.Generic;
using System.IO;

public class UtilitiesViewers {
	/// <summary>
	/// One card per subfolder of the notebook's folder, named by the subfolder and typed by its card.json.
	/// </summary>
	public static List<Card> AgileGetCardsForWorkBook (Notebook notebook) {
		List<Card> cards = new List<Card> ();
		foreach (string folder in Directory.GetDirectories (notebook.FolderLocation)) {
			var json = (IDictionary) MiniJSON.Json.Deserialize (File.ReadAllText (Path.Combine (folder, "card.json")));
			Card card = new Card ();
			card.FolderName = Path.GetFileName (folder);
			card.Type = (string) json ["type"];
			card.HasOrder = (bool) json ["hasOrder"];
			cards.Add (card);
		}
		return cards;
	}
}
