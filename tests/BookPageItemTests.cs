/*
 * Checks what a book page item does with its data: which icon it picks for a tipo at a given age,
 * and what clickSong opens for each tipo, whether a video in a prefab, an added scene, a document
 * URL or a worksheet. Each test first enters the sample data folder with an age, a language and a
 * unit. It then builds items through tap or Scenes.bookPageItem and reads GameState, the loaded
 * scene list or the opened URL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BookPageItemTests {
	/// <summary>
	/// Builds an item from tipo, ficha and subTitulo, clicks it and lets 0.2 of frame time pass,
	/// because the click's result can only be read after that; subTitulo defaults to null.
	/// </summary>
	static CancipnPaginasPlaceholderScript tap(string tipo, string ficha = "F01", string subTitulo = null) {
		var item = Scenes.bookPageItem(new Dictionary<string, object> { { "tipo", tipo }, { "ficha", ficha }, { "subTitulo", subTitulo } });
		item.clickSong();
		Frames.Run(0.2f);
		return item;
	}

	[Fact]
	public void update_sets_the_icon_of_the_tipo_for_the_age() {
		Scenes.enter(WorksheetListTests.data, 2, "es", 2);
		// At age 2, tipos 1 and 22 get age-specific icons, tipo 33 gets one icon with no age
		// suffix, and tipo 6 gets no texture at all.
		Assert.Equal("tip1 age 2", Scenes.bookPageItem(new Dictionary<string, object> { { "tipo", "1" } }).tipoActividad.texture.name);
		Assert.Equal("tip2 age 2", Scenes.bookPageItem(new Dictionary<string, object> { { "tipo", "22" } }).tipoActividad.texture.name);
		Assert.Equal("tip33", Scenes.bookPageItem(new Dictionary<string, object> { { "tipo", "33" } }).tipoActividad.texture.name);
		Assert.Null(Scenes.bookPageItem(new Dictionary<string, object> { { "tipo", "6" } }).tipoActividad.texture);
	}

	[Theory]
	[InlineData("1", "VideoKaraoke(Clone)", typeof(VideoKaraokeScript))]
	[InlineData("33", "Videopentagrama(Clone)", typeof(VideoPentagramaScript))]
	[InlineData("9", "VideoPentagramaMultiple(Clone)", typeof(VideoKaraokeScript))]
	public void clickSong_plays_the_video_of_the_item_in_its_prefab(string tipo, string prefab, System.Type script) {
		Scenes.enter(WorksheetListTests.data, 3, "es", 2);
		tap(tipo, "KAR01");
		// GetComponent also returns derived components, so IsType checks the exact class: tipo 9
		// keeps the plain karaoke script inside the multiple prefab, while tipo 33 gets
		// VideoPentagramaScript.
		var video = GameObject.Find(prefab).GetComponent<VideoKaraokeScript>();
		Assert.IsType(script, video);
		Assert.Equal(Application.streamingAssetsPath + "/videos/KAR01.mp4", video.videoPlayer.url);
		Assert.True(video.videoPlayer.isPlaying);
	}

	[Theory]
	[InlineData("555", "ImagenPentagramaScene")]
	[InlineData("5", "Tipo5Scene")]
	[InlineData("8", "ImagenScene")]
	public void clickSong_loads_the_scene_of_the_tipo_over_the_book_with_the_item_data(string tipo, string scene) {
		Scenes.enter(WorksheetListTests.data, 3, "es", 2);
		// MainScene is loaded first, so the assertion shows that the tipo's scene is added beside
		// it rather than replacing it.
		SceneManager.LoadScene("MainScene");
		tap(tipo);
		Assert.Equal(new[] { "MainScene", scene }, SceneManager.loadedScenes);
		Assert.Equal(tipo, GameState.Instance.GameData["tipo"]);
	}

	[Fact]
	public void clickSong_on_tipo_7_opens_the_file_of_subTitulo() {
		Scenes.enter(WorksheetListTests.data, 3, "es", 2);
		tap("7", "DOC01", "/docs/partitura 1.pdf");
		Assert.Equal("file://" + Application.streamingAssetsPath + "/docs/partitura%201.pdf", Application.openedURL);
	}

	[Theory]
	[InlineData("ABCF2", "Memory")]
	[InlineData("ABCF3", "SeleccionArrastreOrdenadoInternacional")]
	public void clickSong_on_tipo_10_opens_the_worksheet_of_the_ficha(string ficha, string scene) {
		Scenes.enter(WorksheetListTests.data, 3, "es", 2);
		// FromPopUp is cleared up front and is still false afterwards, so opening a worksheet from
		// a book item leaves it unset, unlike opening it from the worksheet list.
		GameState.Instance.FromPopUp = false;
		tap("10", ficha);
		Assert.Equal("ABC", GameState.Instance.CurrentNotebookCode);
		Assert.Equal(ficha, GameState.Instance.CurrentCard.FolderName);
		Assert.Equal(new[] { scene }, SceneManager.loadedScenes);
		Assert.False(GameState.Instance.FromPopUp);
	}
}
