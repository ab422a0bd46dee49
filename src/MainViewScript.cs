using System.IO;
using UnityEngine;
using Paroxe.PdfRenderer;

/// <summary>
/// Book viewer: shows the pages of the age and language book, for example "3_es/libro.pdf", and its index
/// of pages.
/// </summary>
public class MainViewScript : MonoBehaviour {
	public PDFViewer viewer;
	public IndexViewScript indexView;

	void Start () {
		string path = Path.Combine (Application.persistentDataPath, GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguage + "/libro.pdf");
		viewer.Document = new PDFDocument (path);
		viewer.GoToPage (GameState.Instance.CurrentPageBookSelected);
		StartCoroutine (indexView.paintIndex (viewer.Document));
	}

	public void goToPage (int page) {
		indexView.gameObject.SetActive (false);
		viewer.GoToPage (page);
	}

	public void goToIndex () {
		indexView.gameObject.SetActive (true);
		indexView.updateAgain ();
	}
}
