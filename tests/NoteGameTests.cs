/*
 * Plays through the note game: its title and labels, the three levels with their slots and hidden
 * notes, dragging note cards onto slots, playing the slots' sounds in turn, and checking the
 * answers. The game is built for age 3 in a given language and unit, then read through its active
 * slot containers and active draggable cards. Drops go through Scenes.drag and timed effects
 * through Frames.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NoteGameTests {
	static JuegoNotasScript start(string language = "es", int unit = 2) {
		Scenes.enter(WorksheetListTests.data, 3, language, unit);
		JuegoNotasScript game = Scenes.noteGame();
		Frames.Run();
		return game;
	}

	/// <summary>
	/// Only active containers count, so the length is the number of slots the current level shows.
	/// </summary>
	static PlaceholderJuegoNotasScript[] slots(JuegoNotasScript game) {
		return game.contenedores.Where(s => s.activeSelf).Select(s => s.GetComponent<PlaceholderJuegoNotasScript>()).ToArray();
	}

	/// <summary>
	/// Picks the first active card whose note passes the given test.
	/// </summary>
	static GameObject card(JuegoNotasScript game, System.Func<string, bool> note) {
		return game.arrastrables.First(c => c.activeSelf && note(c.GetComponent<ArrastrableJuegoNotasSript>().nota));
	}

	[Fact]
	public void Start_shows_the_title_notes_and_labels_of_the_unit() {
		JuegoNotasScript game = start();
		Assert.Equal("Unidad 2: si, la, sol, do, mi, fa", game.titulo.text);
		Assert.Equal(new[] { "si", "la", "sol", "do", "mi", "fa" }, game.notas);
		Assert.Equal("Medio", game.medioTxt.text);
		Assert.Equal(IndexesScript.getPestanyaColor(), game.pestanyaImg.color);
		// In English, unit 5's title names only C, although the unit has eight notes.
		game = start("EN", 5);
		Assert.Equal("Unit 5: C", game.titulo.text);
		Assert.Equal(8, game.notas.Count);
	}

	[Fact]
	public void the_levels_show_their_slots_with_some_hidden_and_a_card_per_note() {
		JuegoNotasScript game = start();
		// Easy shows 3 slots with 1 hidden, medium 5 with 2, and hard 7 with 3; a slot counts as
		// hidden when it accepts drops and shows the incog sprite.
		foreach (var (select, shown, hidden) in new (System.Action, int, int)[] { (game.easySel, 3, 1), (game.medSel, 5, 2), (game.hardSel, 7, 3) }) {
			select();
			Assert.Equal(shown, slots(game).Length);
			Assert.Equal(hidden, slots(game).Count(s => s.letsArrastrable && s.imgletra.sprite == game.incog));
		}
		// There is one active card per note, in the order of notas.
		Assert.Equal(game.notas, game.arrastrables.Where(c => c.activeSelf).Select(c => c.GetComponent<ArrastrableJuegoNotasSript>().nota));
	}

	[Fact]
	public void a_card_dropped_onto_a_hidden_slot_fills_it_and_elsewhere_fails() {
		JuegoNotasScript game = start();
		// The default level has exactly one hidden slot, which Single relies on.
		PlaceholderJuegoNotasScript hidden = slots(game).Single(s => s.letsArrastrable);
		GameObject dragged = card(game, note => note == "la");
		Vector3 home = dragged.transform.position;
		// A drop far to the left of the slot plays the fail sound and leaves the slot hidden.
		Scenes.drag(dragged, new Vector3(-500, 0, 0));
		Assert.True(game.fail.isPlaying);
		Assert.Equal(game.incog, hidden.imgletra.sprite);
		Scenes.drag(dragged, hidden.transform.position);
		Assert.True(game.snfDentro.isPlaying);
		Assert.Equal("la", hidden.letraArrastrada);
		Assert.Equal("card la", hidden.imgletra.sprite.name);
		// After a good drop the card goes back to where it started.
		Assert.Equal(home, dragged.transform.position);
	}

	[Fact]
	public void playAudio_plays_the_slots_in_order_and_blocks_other_actions() {
		JuegoNotasScript game = start();
		game.playAudio();
		Assert.Equal(new[] { true, false, false }, slots(game).Select(s => s.sonido.isPlaying));
		// While the slots are playing, medSel is ignored and the slot count stays at 3; after 1.1
		// the second slot is sounding too, and once 3 more pass, medium opens with 5 slots.
		game.medSel();
		Assert.Equal(3, slots(game).Length);
		Frames.Run(1.1f);
		Assert.Equal(new[] { true, true, false }, slots(game).Select(s => s.sonido.isPlaying));
		Frames.Run(3);
		game.medSel();
		Assert.Equal(5, slots(game).Length);
	}

	[Fact]
	public void corregir_hides_wrong_slots_and_deals_anew_when_all_are_right() {
		JuegoNotasScript game = start();
		PlaceholderJuegoNotasScript hidden = slots(game).Single(s => s.letsArrastrable);
		// A wrong card dropped on the hidden slot makes the correct button appear after a frame;
		// correcting then returns the slot to incog without showing success.
		Scenes.drag(card(game, note => note != hidden.letra), hidden.transform.position);
		Frames.Run();
		Assert.True(game.corregirBtn.activeSelf);
		game.corregir();
		Frames.Run(5);
		Assert.Equal(game.incog, hidden.imgletra.sprite);
		Assert.False(game.exito.activeSelf);
		Scenes.drag(card(game, note => note == hidden.letra), hidden.transform.position);
		game.corregir();
		Frames.Run(5);
		// With the right note, success shows and the slots are dealt anew, again with one hidden
		// slot.
		Assert.True(game.exito.activeSelf);
		Assert.Single(slots(game), s => s.letsArrastrable && s.imgletra.sprite == game.incog);
		game.closeExisto();
		Assert.False(game.exito.activeSelf);
		game.toggleInfo();
		Assert.True(game.info.activeSelf);
		game.close();
		// close unloads JuegoNotas once one unit of frame time has passed.
		Frames.Run(1);
		Assert.DoesNotContain("JuegoNotas", SceneManager.loadedScenes);
	}
}
