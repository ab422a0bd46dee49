// The example: plays the engine's part for each screen of the app, on a data folder as persistent data and
// for an age, a language and a unit, and prints what each screen shows.
//   dotnet run --project example -- example/data 3 es 2
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Arguments are optional and positional; age and unit go through int.Parse, so a non-number stops
// the run with an exception. With the defaults the book is read from example/data/3_es.
string data = args.Length > 0 ? args[0] : "example/data";
int age = args.Length > 1 ? int.Parse(args[1]) : 3;
string language = args.Length > 2 ? args[2] : "es";
int unit = args.Length > 3 ? int.Parse(args[3]) : 2;

Console.WriteLine("== Book viewer ==");
// Each section begins with Scenes.enter, which clears the objects, coroutines and loaded scene
// names left by the previous one and resets the book page to 0.
Scenes.enter(data, age, language, unit);
UpperBarScript bar = Scenes.bookViewer();
// A simulated second of frames runs the Start methods, so the viewer opens its book and starts
// painting the index, and lets waiting coroutines resume.
Frames.Run(1);
Console.WriteLine("bar colour: " + bar.colorFondo.color);
// minis holds the 16 tabs that Scenes.bookViewer built, 0 to 15, so unit must lie in that range;
// tab 15, tapped next, is the one labelled as the index.
bar.touched(bar.minis[unit].gameObject);
Console.WriteLine("tap on unit " + unit + ": page " + bar.parent.viewer.CurrentPageIndex);
bar.touchedIndex(bar.minis[15].gameObject);
Console.WriteLine("tap on the index: index shown " + bar.parent.indexView.gameObject.activeSelf);
foreach (IndexPlaceholderScript thumbnail in Scenes.thumbnails(bar)) {
	Console.WriteLine("  thumbnail pages " + thumbnail.texto.text + (thumbnail.GetComponent<UnityEngine.UI.RawImage>().color.a > 0 ? " (highlighted)" : ""));
}
bar.goToIndex();
Console.WriteLine("goToIndex: page " + bar.parent.viewer.CurrentPageIndex);
bar.goPentagrama();
bar.goInteractivas();
bar.openHelp();
bar.goMetronomo();
bar.IsDemoVersion();
// Find sees only objects active in their hierarchy, and copies are named with "(Clone)", so the
// help counts as shown only if an active copy exists.
Console.WriteLine("staff, games: scenes " + string.Join(", ", SceneManager.loadedScenes) + "; help shown " + (GameObject.Find("Leyenda(Clone)") != null)
	+ "; metronome scale " + bar.metronomoScreen.transform.localScale + "; demo: unit 2 " + bar.minis[2].color);
bar.goBack();
Frames.Run(1);
Console.WriteLine("back: scenes " + string.Join(", ", SceneManager.loadedScenes));

Console.WriteLine("== Book page items ==");
string[] videos = { "VideoKaraoke(Clone)", "Videopentagrama(Clone)", "VideoPentagramaMultiple(Clone)" };
foreach (IDictionary entry in Scenes.exercises()) {
	// Entered again for each entry, so a video copy made for the previous item is dropped and
	// cannot be found by the lookup below.
	Scenes.enter(data, age, language, unit);
	CancipnPaginasPlaceholderScript item = Scenes.bookPageItem(entry);
	// The URL before the click; a different one afterwards means the click opened a URL.
	string url = Application.openedURL;
	item.clickSong();
	Frames.Run(0.2f);
	GameObject video = videos.Select(GameObject.Find).FirstOrDefault(v => v != null);
	string opened = video != null ? video.name + " plays " + video.GetComponent<VideoKaraokeScript>().videoPlayer.url
		: Application.openedURL != url ? "opens " + Application.openedURL
		: "scenes " + string.Join(", ", SceneManager.loadedScenes);
	Console.WriteLine("tipo " + entry["tipo"] + " " + entry["ficha"] + ": icon " + item.tipoActividad.texture.name + "; " + opened);
}

Console.WriteLine("== Worksheet list ==");
Scenes.enter(data, age, language, unit);
// Equals matches only when tipo is the JSON string "10"; a number would deserialise to a long and
// not match.
IDictionary[] sheets = Scenes.exercises().Where(e => e["tipo"].Equals("10")).ToArray();
// Two stars for worksheet ABCF1 of notebook ABC go into scores.db before the list is built.
Scenes.storeScore("ABC", "ABCF1", 2);
CancionesControllerScript list = Scenes.worksheetList();
// With no argument Run still steps one frame, enough for the Start methods.
Frames.Run();
void printList() {
	for (int i = 0; i < sheets.Length; i++) {
		// Pairs the i-th child of the layout with the i-th tipo 10 entry, so the printout assumes
		// both follow the same order.
		var sheet = list.parentLayout.transform.GetChild(i).GetComponent<CancipnPlaceholderScript>();
		Console.WriteLine("  " + sheets[i]["ficha"] + ": " + Scenes.stars(sheet) + " stars, colour " + sheet.GetComponent<UnityEngine.UI.Image>().color);
	}
}
Console.WriteLine(list.titleTxt.text + ":");
printList();
list.borrarProgreso();
Console.WriteLine(list.btnReiniciar.text + ":");
printList();
list.goBack();
Console.WriteLine("back: scenes " + string.Join(", ", SceneManager.loadedScenes));
// No Scenes.enter came in between, so the first item is taken from the objects built above.
list.parentLayout.transform.GetChild(0).GetComponent<CancipnPlaceholderScript>().clickSong();
Frames.Run(0.2f);
Console.WriteLine("open " + GameState.Instance.CurrentSheetCode + " (" + GameState.Instance.CurrentCard.Type + "): scenes " + string.Join(", ", SceneManager.loadedScenes));

Console.WriteLine("== Note game ==");
Scenes.enter(data, age, language, unit);
JuegoNotasScript game = Scenes.noteGame();
Frames.Run();
Console.WriteLine(game.titulo.text + " (" + string.Join(", ", game.notas) + ")");
foreach (GameObject slot in game.contenedores.Where(s => s.activeSelf)) {
	var place = slot.GetComponent<PlaceholderJuegoNotasScript>();
	if (place.letsArrastrable) {
		GameObject card = game.arrastrables.First(c => c.GetComponent<ArrastrableJuegoNotasSript>().nota == place.letra);
		// Scenes.drag begins the drag at the card's own position, then moves and releases it at
		// the slot's.
		Scenes.drag(card, slot.transform.position);
		Console.WriteLine("  " + slot.name + " hidden, dropped card " + place.letraArrastrada);
	} else {
		Console.WriteLine("  " + slot.name + " shows " + place.imgletra.sprite.name);
	}
}
game.playAudio();
// About 120 frames of simulated time pass before the text is read.
Frames.Run(4);
Console.WriteLine(game.reproTxt.text + ": the slots are played in order");
game.corregir();
Frames.Run(5);
Console.WriteLine(game.corregirTxt.text + ": " + (game.exito.activeSelf ? "all right, a new round is dealt" : "some are wrong"));
game.hardSel();
Console.WriteLine(game.dificilTxt.text + ": " + game.contenedores.Count(s => s.activeSelf) + " slots, "
	+ game.contenedores.Count(s => s.GetComponent<PlaceholderJuegoNotasScript>().letsArrastrable) + " hidden");
game.close();
Frames.Run(1);
Console.WriteLine("closed: scenes " + string.Join(", ", SceneManager.loadedScenes));
