using System.Collections;

/// <summary>
/// State shared by every screen: the active user, the page of the book and the worksheet being opened.
/// </summary>
public class GameState {
	private static GameState instance;

	public static GameState Instance {
		get {
			if (instance == null) {
				instance = new GameState ();
			}
			return instance;
		}
	}

	public bool FromPopUp { get; set; }
	// 1-based age level of the active user.
	public int ActiveUserAge { get; set; }
	public string ActiveUserLanguage { get; set; }
	public int ActiveUserUnit { get; set; }
	public int CurrentPageBookSelected { get; set; }
	// Data of the book page item that an additive scene shows.
	public IDictionary GameData { get; set; }
	public string CurrentNotebookCode { get; set; }
	public string CurrentSheetCode { get; set; }
	public string CurrentNotebookFolder { get; set; }
	public Card CurrentCard { get; set; }
}
