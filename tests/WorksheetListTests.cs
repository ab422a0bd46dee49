/*
 * Checks the list of interactive worksheets: its title, one item per worksheet coloured and
 * starred by its stored score, clearing progress, leaving the list, and opening a worksheet's
 * scene. The data path defined here is also used by the other test classes. Each test here clears
 * all stored scores and stores the first worksheet's stars before building the list.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorksheetListTests {
	/// <summary>
	/// The sample data folder next to the test assembly; every test class enters it.
	/// </summary>
	public static readonly string data = Path.Combine(AppContext.BaseDirectory, "data");
	/// <summary>
	/// Items with stars are blue and items without stars are orange, as the score tests check.
	/// </summary>
	static readonly Color blue = new Color(78f / 255f, 148f / 255f, 202f / 255f);
	static readonly Color orange = new Color(249f / 255f, 180f / 255f, 59f / 255f);

	static CancionesControllerScript start(int age, int starsOfFirst) {
		Scenes.enter(data, age, "es", 2);
		// Clears every stored score first, so stars stored by an earlier test don't show up here.
		new DBManager().deleteRecordsUser();
		Scenes.storeScore("ABC", "ABCF1", starsOfFirst);
		CancionesControllerScript list = Scenes.worksheetList();
		Frames.Run();
		return list;
	}

	static CancipnPlaceholderScript item(CancionesControllerScript list, int index) {
		// Returns null when the child at the index has no worksheet item script, as with the last,
		// closing element.
		return list.parentLayout.transform.GetChild(index).GetComponent<CancipnPlaceholderScript>();
	}

	static void assertStars(int stars, Color color, CancipnPlaceholderScript sheet) {
		Assert.Equal(stars, Scenes.stars(sheet));
		Assert.Equal(color, sheet.GetComponent<Image>().color);
	}

	[Fact]
	public void Start_lists_the_worksheets_with_their_scores_and_the_closing_element_last() {
		CancionesControllerScript list = start(3, 2);
		Assert.Equal("Actividades interactivas", list.titleTxt.text);
		Assert.Equal(4, list.parentLayout.transform.childCount);
		assertStars(2, blue, item(list, 0));
		// The first item's thumbnail sprite texture is 4 wide.
		Assert.Equal(4, item(list, 0).mini.sprite.texture.width);
		assertStars(0, orange, item(list, 1));
		Assert.Null(item(list, 3));
	}

	[Fact]
	public void Start_without_ejercicios_lists_nothing() {
		// Age 4 has no ejercicios, so the layout gets no children, not even the closing element.
		Assert.Equal(0, start(4, 2).parentLayout.transform.childCount);
	}

	[Fact]
	public void borrarProgreso_deletes_the_scores_and_turns_every_star_off() {
		CancionesControllerScript list = start(3, 3);
		assertStars(3, blue, item(list, 0));
		list.borrarProgreso();
		assertStars(0, orange, item(list, 0));
		assertStars(0, orange, item(list, 1));
		// The score in the database is cleared too, not just the stars shown on screen.
		Assert.Equal(0, new DBManager().getScore("ABC", "ABCF1").Stars);
	}

	[Fact]
	public void goBack_unloads_the_list_scene() {
		CancionesControllerScript list = start(3, 0);
		list.goBack();
		Assert.DoesNotContain("ActividadesInteractivasScene", SceneManager.loadedScenes);
	}

	[Theory]
	[InlineData(0, "ABCF1", "Arrastre")]
	[InlineData(2, "ABCF3", "SeleccionArrastreOrdenadoInternacional")]
	public void clickSong_opens_the_scene_of_the_card_type_from_the_list(int index, string ficha, string scene) {
		item(start(3, 0), index).clickSong();
		Assert.Equal("ABC", GameState.Instance.CurrentNotebookCode);
		Assert.Equal(ficha, GameState.Instance.CurrentSheetCode);
		Assert.Equal(Path.Combine(data, "ABC"), GameState.Instance.CurrentNotebookFolder);
		Assert.Equal(ficha, GameState.Instance.CurrentCard.FolderName);
		// Right after the click, FromPopUp is still false and no scene is loaded; after 0.2, the
		// card type's scene is the only loaded scene and FromPopUp is true.
		Assert.False(GameState.Instance.FromPopUp);
		Frames.Run(0.2f);
		Assert.Equal(new[] { scene }, SceneManager.loadedScenes);
		Assert.True(GameState.Instance.FromPopUp);
	}
}
