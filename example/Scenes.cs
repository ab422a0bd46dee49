// The engine's part, for the example and the tests: builds each screen's objects as its scene would, with
// the inspector fields wired and the prefabs registered with Resources, and hands on taps and drags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Paroxe.PdfRenderer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes {
	private static readonly string[] notes = { "si", "la", "sol", "do", "mi", "fa", "re", "do2" };

	/// <summary>
	/// Leaves the last screen and sets persistent data and the user as the age selector does.
	/// </summary>
	public static void enter(string dataFolder, int age, string language, int unit) {
		Frames.Clear();
		SceneManager.loadedScenes.Clear();
		Application.persistentDataPath = Path.GetFullPath(dataFolder);
		GameState.Instance.ActiveUserAge = age;
		GameState.Instance.ActiveUserLanguage = language;
		GameState.Instance.ActiveUserUnit = unit;
		GameState.Instance.CurrentPageBookSelected = 0;
		Resources.register("Prefabs/VideoKaraoke", videoPrefab<VideoKaraokeScript>("VideoKaraoke"));
		Resources.register("Prefabs/Videopentagrama", videoPrefab<VideoPentagramaScript>("Videopentagrama"));
		Resources.register("Prefabs/VideoPentagramaMultiple", videoPrefab<VideoKaraokeScript>("VideoPentagramaMultiple"));
		Resources.register("Prefabs/Leyenda", hidden(node("Leyenda", null)));
	}

	/// <summary>
	/// The book viewer: the upper bar over the book's pages and its hidden index.
	/// </summary>
	public static UpperBarScript bookViewer() {
		GameObject root = node("MainView", null);
		var main = root.AddComponent<MainViewScript>();
		main.viewer = node("PDFViewer", root, typeof(PDFViewer)).GetComponent<PDFViewer>();
		main.indexView = node("Index", root, typeof(IndexViewScript)).GetComponent<IndexViewScript>();
		GameObject thumbnail = node("thumbnail", main.indexView.gameObject, typeof(RawImage), typeof(IndexPlaceholderScript));
		wire(thumbnail.GetComponent<IndexPlaceholderScript>());
		main.indexView.m_ThumbnailItemPrefab = thumbnail;
		wire(main.indexView);
		hidden(main.indexView.gameObject);

		var bar = node("UpperBar", root, typeof(UpperBarScript)).GetComponent<UpperBarScript>();
		bar.parent = main;
		bar.fadeController = hidden(node("Fade", root, typeof(Image), typeof(PanelFade))).GetComponent<PanelFade>();
		bar.minis = new List<Image>();
		bar.textos = new List<Text>();
		for (int unit = 0; unit < 16; unit++) {
			GameObject tab = node("unit " + unit, bar.gameObject, typeof(Image), typeof(Button));
			bar.minis.Add(tab.GetComponent<Image>());
			bar.textos.Add(node("label", tab, typeof(Text)).GetComponent<Text>());
			bar.textos[unit].text = unit == 0 ? "P" : unit == 15 ? "Índice" : " " + unit;
		}
		bar.infos = Enumerable.Range(1, 6).Select(age => new Sprite { name = "info " + age }).ToList();
		wire(bar);
		bar.metronomoScreen.transform.localScale = new Vector3(0, 0, 1);
		return bar;
	}

	/// <summary>
	/// The thumbnails that the book's index shows, in order.
	/// </summary>
	public static List<IndexPlaceholderScript> thumbnails(UpperBarScript bar) {
		Transform index = bar.parent.indexView.transform;
		return Enumerable.Range(0, index.childCount).Select(index.GetChild).Where(t => t.gameObject.activeSelf)
			.Select(t => t.GetComponent<IndexPlaceholderScript>()).Where(t => t != null).ToList();
	}

	/// <summary>
	/// One activity of a book page, showing the entry of ejercicios.json that it was given.
	/// </summary>
	public static CancipnPaginasPlaceholderScript bookPageItem(IDictionary data) {
		var item = node("pageItem", null, typeof(CancipnPaginasPlaceholderScript)).GetComponent<CancipnPaginasPlaceholderScript>();
		foreach (FieldInfo field in item.GetType().GetFields()) {
			if (field.FieldType == typeof(List<Texture>)) {
				field.SetValue(item, Enumerable.Range(1, 6).Select(age => (Texture)new Texture2D(1, 1) { name = field.Name + " age " + age }).ToList());
			} else if (field.FieldType == typeof(Texture)) {
				field.SetValue(item, new Texture2D(1, 1) { name = field.Name });
			}
		}
		wire(item);
		item.update(data);
		return item;
	}

	/// <summary>
	/// The entries of ejercicios.json of the active age and language.
	/// </summary>
	public static List<IDictionary> exercises() {
		string path = Path.Combine(Application.persistentDataPath, GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguage, "ejercicios.json");
		var json = (IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(path));
		return ((IDictionary)json["canciones"]).Values.Cast<IDictionary>().ToList();
	}

	/// <summary>
	/// ActividadesInteractivasScene, loaded additively over the book, with its item prefab.
	/// </summary>
	public static CancionesControllerScript worksheetList() {
		SceneManager.LoadScene("ActividadesInteractivasScene", LoadSceneMode.Additive);
		var list = node("ActividadesInteractivas", null, typeof(CancionesControllerScript)).GetComponent<CancionesControllerScript>();
		GameObject item = node("item", list.gameObject, typeof(Image), typeof(CancipnPlaceholderScript));
		var song = item.GetComponent<CancipnPlaceholderScript>();
		wire(song);
		foreach (GameObject star in new[] { song.estrella1, song.estrella2, song.estrella3, item }) {
			hidden(star);
		}
		list.m_ThumbnailItemPrefab = item;
		wire(list);
		return list;
	}

	/// <summary>
	/// The stars that a worksheet of the list shows.
	/// </summary>
	public static int stars(CancipnPlaceholderScript sheet) {
		return new[] { sheet.estrella1, sheet.estrella2, sheet.estrella3 }.Count(s => s.activeSelf);
	}

	/// <summary>
	/// Stores a worksheet's stars, as the worksheet's own scene does when it is finished.
	/// </summary>
	public static void storeScore(string notebook, string sheet, int stars) {
		new DBManager();
		using (var connection = new SqliteConnection("Data Source=" + Path.Combine(Application.persistentDataPath, "scores.db"))) {
			connection.Open();
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = "INSERT OR REPLACE INTO scores (notebook, sheet, stars) VALUES ($notebook, $sheet, $stars)";
			command.Parameters.AddWithValue("$notebook", notebook);
			command.Parameters.AddWithValue("$sheet", sheet);
			command.Parameters.AddWithValue("$stars", stars);
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// The note game scene, loaded additively: seven slots in a row, and a card per note below them.
	/// </summary>
	public static JuegoNotasScript noteGame() {
		SceneManager.LoadScene("JuegoNotas", LoadSceneMode.Additive);
		var game = node("JuegoNotas", null, typeof(JuegoNotasScript)).GetComponent<JuegoNotasScript>();
		wire(game);
		hidden(game.info);
		hidden(game.exito);
		game.images = notes.Select(note => new Sprite { name = note }).ToList();
		game.imagesArrastrables = notes.Select(note => new Sprite { name = "card " + note }).ToList();
		game.sonidos = notes.Select(note => new AudioClip { name = note }).ToList();
		game.incog = new Sprite { name = "?" };
		game.pestanyas = Enumerable.Range(0, 3).Select(i => node("level " + i, game.gameObject, typeof(Image)).GetComponent<Image>()).ToList();
		game.textos = game.pestanyas.Select(tab => node("label", tab.gameObject, typeof(Text)).GetComponent<Text>()).ToList();
		game.contenedores = new List<GameObject>();
		for (int i = 0; i < 7; i++) {
			GameObject slot = node("slot " + i, game.gameObject, typeof(PlaceholderJuegoNotasScript));
			slot.transform.localPosition = new Vector3(i * 120, 0, 0);
			((RectTransform)slot.transform).rect = new Rect(0, 0, 100, 100);
			wire(slot.GetComponent<PlaceholderJuegoNotasScript>());
			game.contenedores.Add(slot);
		}
		game.ordenReproduccion = new List<GameObject>(game.contenedores);
		game.arrastrables = new List<GameObject>();
		for (int i = 0; i < notes.Length; i++) {
			GameObject card = node("card " + i, game.arrastrableContainer, typeof(AudioSource), typeof(ArrastrableJuegoNotasSript));
			card.transform.localPosition = new Vector3(i * 120, -300, 0);
			card.GetComponent<ArrastrableJuegoNotasSript>().parent = game;
			wire(card.GetComponent<ArrastrableJuegoNotasSript>());
			game.arrastrables.Add(card);
		}
		return game;
	}

	/// <summary>
	/// Drags a card to a point and lets it go there, as the event system does.
	/// </summary>
	public static void drag(GameObject card, Vector3 to) {
		var script = card.GetComponent<ArrastrableJuegoNotasSript>();
		script.OnBeginDrag(new PointerEventData { position = card.transform.position });
		script.OnDrag(new PointerEventData { position = to });
		script.OnEndDrag(new PointerEventData { position = to });
	}

	private static GameObject videoPrefab<T>(string name) where T : VideoKaraokeScript {
		GameObject prefab = node(name, null, typeof(VideoPlayer), typeof(T));
		prefab.GetComponent<T>().videoPlayer = prefab.GetComponent<VideoPlayer>();
		return hidden(prefab);
	}

	private static GameObject node(string name, GameObject parent, params Type[] components) {
		var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	private static GameObject hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Gives each empty GameObject, graphic or sound field of a script a child object of its own, as the
	/// scene's hierarchy does; scripts and lists are wired by hand.
	/// </summary>
	private static void wire(MonoBehaviour script) {
		foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null)) {
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue(script, node(field.Name, script.gameObject));
			} else if (typeof(Component).IsAssignableFrom(field.FieldType) && !typeof(MonoBehaviour).IsAssignableFrom(field.FieldType)) {
				GameObject go = node(field.Name, script.gameObject);
				field.SetValue(script, field.FieldType == typeof(RectTransform) ? go.transform : go.AddComponent(field.FieldType));
			}
		}
	}
}
