// Stand-in for Paroxe.PdfRenderer (a PDF renderer; not served): documents and pages hand on to the PdfPig
// package; rendering gives a blank texture of the page's size, and PDFViewer only keeps the page it shows.
using UglyToad.PdfPig;
using UnityEngine;

namespace Paroxe.PdfRenderer {
	public class PDFDocument {
		private PdfDocument document;

		public PDFDocument(string filePath) {
			document = PdfDocument.Open(filePath);
		}

		public int GetPageCount() {
			return document.NumberOfPages;
		}

		public PDFPage GetPage(int pageIndex) {
			var page = document.GetPage(pageIndex + 1);
			return new PDFPage { size = new Vector2((float)page.Width, (float)page.Height) };
		}
	}

	public class PDFPage {
		internal Vector2 size;
	}

	public static class PDFRenderer {
		public static Texture2D RenderPageToTexture(PDFPage page) {
			return new Texture2D((int)page.size.x, (int)page.size.y);
		}
	}

	public class PDFViewer : MonoBehaviour {
		public PDFDocument Document;
		public int CurrentPageIndex { get; private set; }

		public void GoToPage(int pageIndex) {
			CurrentPageIndex = pageIndex;
		}
	}
}
