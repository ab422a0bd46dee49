/*
 * Drives the book viewer's upper bar: its age tint and unit highlight, jumps from unit buttons to
 * pages, the index of page thumbnails, and the buttons that open other screens or apply the demo
 * limits. Each test enters the sample data with an age, builds the viewer and runs one unit of
 * frame time, so Start and the index painting finish before any assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BookViewerTests {
	/// <summary>
	/// unit defaults to 2, which is the unit Update highlights in these tests.
	/// </summary>
	static UpperBarScript start(int age, int unit = 2) {
		Scenes.enter(WorksheetListTests.data, age, "es", unit);
		UpperBarScript bar = Scenes.bookViewer();
		Frames.Run(1);
		return bar;
	}

	[Fact]
	public void Start_tints_the_bar_by_age_and_Update_highlights_the_active_unit() {
		UpperBarScript bar = start(3);
		// At age 3 the background is RGB 77, 136, 149 out of 255; the m4 element and unit 2's mini
		// take that tint, and unit 2's text turns white.
		Assert.Equal(new Color(77f / 255f, 136f / 255f, 149f / 255f, 1), bar.colorFondo.color);
		Assert.Equal(bar.colorFondo.color, bar.m4.color);
		Assert.Equal(bar.colorFondo.color, bar.minis[2].color);
		Assert.Equal(new Color(1, 1, 1, 1), bar.textos[2].color);
		Assert.True(bar.juegoBtn.activeSelf);
		Scenes.enter(WorksheetListTests.data, 5, "es", 2);
		bar = Scenes.bookViewer();
		// The sample has no book for age 5.
		bar.parent.enabled = false;
		Frames.Run();
		Assert.False(bar.juegoBtn.activeSelf);
		// For age 5 the game button disappears, and mini 11 is hidden while mini 10 stays visible.
		Assert.False(bar.minis[11].gameObject.activeSelf);
		Assert.True(bar.minis[10].gameObject.activeSelf);
	}

	[Fact]
	public void touched_shows_the_page_of_the_unit() {
		UpperBarScript bar = start(3);
		bar.parent.goToIndex();
		// Touching unit 2's mini shows page 4 and closes the index opened just before; touching
		// unit 0 goes back to page 0 and makes unit 0 the active unit.
		bar.touched(bar.minis[2].gameObject);
		Assert.Equal(4, bar.parent.viewer.CurrentPageIndex);
		Assert.False(bar.parent.indexView.gameObject.activeSelf);
		bar.touched(bar.minis[0].gameObject);
		Assert.Equal(0, bar.parent.viewer.CurrentPageIndex);
		Assert.Equal(0, GameState.Instance.ActiveUserUnit);
	}

	[Fact]
	public void touchedIndex_shows_the_index_with_the_selected_page_highlighted_and_goToIndex_shows_page_4() {
		UpperBarScript bar = start(3);
		bar.touched(bar.minis[1].gameObject);
		// Mini 15 opens the index and sets ActiveUserUnit to -1; only the thumbnail holding page
		// 2, reached earlier through mini 1, is opaque and tab-coloured.
		bar.touchedIndex(bar.minis[15].gameObject);
		Assert.True(bar.parent.indexView.gameObject.activeSelf);
		Assert.Equal(-1, GameState.Instance.ActiveUserUnit);
		Assert.Equal(new[] { 0f, 1f, 0f }, Scenes.thumbnails(bar).Select(t => t.GetComponent<RawImage>().color.a));
		Assert.Equal(IndexesScript.getPestanyaColor(), Scenes.thumbnails(bar)[1].GetComponent<RawImage>().color);
		Assert.Equal(new Color(0, 0, 0, 1), Scenes.thumbnails(bar)[0].texto.color);
		bar.goToIndex();
		Assert.Equal(4, bar.parent.viewer.CurrentPageIndex);
	}

	[Fact]
	public void paintIndex_makes_one_thumbnail_per_pair_of_pages_once() {
		UpperBarScript bar = start(3);
		// Thumbnails start at pages 0, 2 and 4 and carry 1-based labels, so the third reads 5 - 6;
		// its picture is 420 wide.
		Assert.Equal(new[] { 0, 2, 4 }, Scenes.thumbnails(bar).Select(t => t.pageInit));
		Assert.Equal("5 - 6", Scenes.thumbnails(bar)[2].texto.text);
		Assert.Equal(420, Scenes.thumbnails(bar)[2].miniatura.texture.width);
		// Running paintIndex a second time must not add thumbnails: the count stays at 3.
		bar.parent.StartCoroutine(bar.parent.indexView.paintIndex(bar.parent.viewer.Document));
		Frames.Run(1);
		Assert.Equal(3, Scenes.thumbnails(bar).Count);
	}

	[Fact]
	public void the_buttons_open_their_screens_and_the_demo_dims_units_2_to_14() {
		UpperBarScript bar = start(3);
		bar.goPentagrama();
		bar.goInteractivas();
		Assert.Equal(new[] { "PentagramaScene", "JuegoNotas" }, SceneManager.loadedScenes);
		bar.openHelp();
		Assert.NotNull(GameObject.Find("Leyenda(Clone)"));
		bar.goMetronomo();
		// The iTween stub applies the scale at once, so x is already 1 right after the call.
		Assert.Equal(1, bar.metronomoScreen.transform.localScale.x);
		bar.IsDemoVersion();
		Assert.Equal(0.5f, bar.minis[2].color.a);
		Assert.False(bar.minis[14].GetComponent<Button>().enabled);
		Assert.True(bar.minis[1].GetComponent<Button>().enabled);
		bar.goBack();
		Frames.Run(0.2f);
		// After 0.2 the age selector is not loaded yet; after one more unit the fade is opaque and
		// the age selector replaces every other scene.
		Assert.DoesNotContain("AgeSelectorScene", SceneManager.loadedScenes);
		Frames.Run(1);
		Assert.Equal(1, bar.fadeController.GetComponent<Image>().color.a);
		Assert.Equal(new[] { "AgeSelectorScene" }, SceneManager.loadedScenes);
		Scenes.enter(WorksheetListTests.data, 2, "es", 2);
		// At age 2 the same button opens JuegoPreludi1Scene instead of JuegoNotas.
		Scenes.bookViewer().goInteractivas();
		Assert.Equal(new[] { "JuegoPreludi1Scene" }, SceneManager.loadedScenes);
	}
}
