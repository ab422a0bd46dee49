using System.IO;
using UnityEngine;

public class NotebooksController {
	/// <summary>
	/// The notebook whose folder is named by its code in persistent data.
	/// </summary>
	public static Notebook getNotebookByID (string code) {
		Notebook notebook = new Notebook ();
		notebook.Code = code;
		notebook.FolderLocation = Path.Combine (Application.persistentDataPath, code);
		return notebook;
	}
}
