using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Paroxe.PdfRenderer;

/// <summary>
/// Thumbnail of the book index for a pair of pages, starting at pageInit.
/// </summary>
public class IndexPlaceholderScript : MonoBehaviour {
	public int pageInit;
	public Text texto;
	public RawImage miniatura;

	public IEnumerator updateWithPdfDocument (PDFDocument document, int page) {
		pageInit = page;
		// Shown 1-based: the pair starting at page 0 reads "1 - 2".
		texto.text = (page + 1) + " - " + (page + 2);
		yield return null;
		miniatura.texture = PDFRenderer.RenderPageToTexture (document.GetPage (page));
	}
}
