/// <summary>
/// One worksheet of a notebook: its folder and the kind of activity it opens.
/// </summary>
public class Card {
	public string Type { get; set; }
	public bool HasOrder { get; set; }
	public string FolderName { get; set; }
}
