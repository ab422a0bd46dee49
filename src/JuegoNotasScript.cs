/*
 * Runs a note-recognition game. A row of slots is filled at random from the notes for the user's
 * unit, some slots are blanked, and the player drags note tiles into the blanks and asks for a
 * check. Start localizes the labels, builds the note list with updateText and opens at easy
 * difficulty. Each difficulty button sets the slot count and blank count, then repaints. The block
 * flag keeps playback, checking and difficulty changes from overlapping, and Update shows the
 * check button only when every visible slot is filled. A fully correct check starts a fresh round
 * and shows the success panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class JuegoNotasScript : MonoBehaviour {

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject info;
	public GameObject corregirBtn;
	public GameObject arrastrableContainer;
	public GameObject exito;
	public GameObject pestanyaEfecto;
	public Image pestanyaImg;
	public Text titulo;
	public Text medioTxt;
	public Text facilTxt;
	public Text dificilTxt;
	public Text reproTxt;
	public Text corregirTxt;
	public Text titul2;
	public Text tornaJugartxt;
	public Text infoTxt;
	public Text siTxtLb;

	public PanelFade fadeController;
	public List <Image> pestanyas;
	public List <Text> textos;
	public List <GameObject> contenedores;
	public List <GameObject> arrastrables;
	public List <GameObject> ordenReproduccion;
	public List <string> notas;

	public List <Sprite> images;
	public List <Sprite> imagesArrastrables;
	public List <AudioClip> sonidos;
	public AudioSource fail;
	public AudioSource falloLetra;
	public Sprite incog;
	public AudioSource snfDentro;

	/// <summary>
	/// Unit number taken from GameState; units 0 and 1 share the first note set.
	/// </summary>
	private int localUnit;
	/// <summary>
	/// Number of active slots: 3, 5 or 7 depending on difficulty.
	/// </summary>
	private int level;
	/// <summary>
	/// Number of active slots blanked for the player to fill: 1, 2 or 3.
	/// </summary>
	private int bujeros;

	/// <summary>
	/// True while playback or checking runs. While it is set, difficulty changes, playback and
	/// checking return at once, and Update hides the check button.
	/// </summary>
	private bool block = false;
	private float tiempoMov = 0.5f;

	void Start () {
		localUnit = GameState.Instance.ActiveUserUnit;
		pestanyaImg.color = IndexesScript.getPestanyaColor ();
		medioTxt.text = Utilities.getLocalizedMessage ("medioTxt");
		facilTxt.text= Utilities.getLocalizedMessage ("facilTxt");
		dificilTxt.text= Utilities.getLocalizedMessage ("dificilTxt");
		reproTxt.text= Utilities.getLocalizedMessage ("reproTxt");
		corregirTxt.text= Utilities.getLocalizedMessage ("corregirTxt");
		titul2.text = Utilities.getLocalizedMessage ("juegoTxt");
		tornaJugartxt.text = Utilities.getLocalizedMessage ("tornarJugarTxtLb");
		siTxtLb.text = Utilities.getLocalizedMessage ("siTxtLb");

		updateText ();
		easySel ();
		iTween.ScaleTo (pestanyaEfecto, iTween.Hash ("x", 1f, "y", 1f, "time", tiempoMov, "Delay", 0.5f));
	}

	void updateText() {
		// Rebuilt on each call. The order matters, because paintGame uses the same index for a
		// note's name, images entry and sonidos entry, and pairs notas[i] with
		// imagesArrastrables[i].
		notas = new List<string> ();

		switch (localUnit) {
		case 0:
		case 1:
			if (GameState.Instance.ActiveUserLanguage.Contains ("EN")) {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 1: B";
			} else {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 1: si";
			}
			notas.Add ("si");
			// The offset is added to the container's current position rather than set outright.
			arrastrableContainer.transform.localPosition = new Vector3 (arrastrableContainer.transform.localPosition.x + 97, arrastrableContainer.transform.localPosition.y, 0);
			break;
		case 2:
			if (GameState.Instance.ActiveUserLanguage.Contains ("EN")) {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 2: A";
			} else {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 2: si, la, sol, do, mi, fa";
			}
			notas.Add ("si");
			notas.Add ("la");
			notas.Add ("sol");
			notas.Add ("do");
			notas.Add ("mi");
			notas.Add ("fa");
			arrastrableContainer.transform.localPosition = new Vector3 (arrastrableContainer.transform.localPosition.x + 97 + 105, arrastrableContainer.transform.localPosition.y, 0);
			break;
		case 3:
			if (GameState.Instance.ActiveUserLanguage.Contains ("EN")) {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 3: G";
			} else {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " 3: si, la, sol, do, mi, fa, re";
			}
			notas.Add ("si");
			notas.Add ("la");
			notas.Add ("sol");
			notas.Add ("do");
			notas.Add ("mi");
			notas.Add ("fa");
			notas.Add ("re");
			arrastrableContainer.transform.localPosition = new Vector3 (arrastrableContainer.transform.localPosition.x + 97+7, arrastrableContainer.transform.localPosition.y, 0);
			break;
		// Units 4 to 14 use all eight notes and leave the container where it is. A unit outside 0
		// to 14 leaves notas empty and the title unchanged.
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
			if (GameState.Instance.ActiveUserLanguage.Contains ("EN")) {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " " + localUnit + ": C";
			} else {
				titulo.text = Utilities.getLocalizedMessage ("unitatTxt") + " " + localUnit + ": si, la, sol, do, mi, fa, re, do'";
			}
			notas.Add ("si");
			notas.Add ("la");
			notas.Add ("sol");
			notas.Add ("do");
			notas.Add ("mi");
			notas.Add ("fa");
			notas.Add ("re");
			notas.Add ("do2");
			break;
		}
	}

	public void close() {
		StartCoroutine (closeActivity ());
	}

	IEnumerator closeActivity() {
		iTween.ScaleTo (pestanyaEfecto, iTween.Hash ("x", 0f, "y", 0.0f, "time", tiempoMov));
		// Waits for the shrink tween plus a 0.2 s margin before unloading the scene.
		yield return new WaitForSeconds (tiempoMov +0.2f);
		SceneManager.UnloadScene ("JuegoNotas");
	}

	//###########SELECCION DE PESTANYAS ####################
	void desselect() {
		foreach (Text item in textos) {
			item.color = new Color (0, 0, 0, 0.3f);
		}

		foreach (Image item in pestanyas) {
			item.color = new Color (179f/255f, 179f/255f, 179f/255f);
		}
	}

	IEnumerator playAudioIE()
	{
		block = true;
		// Plays slots in ordenReproduccion order and skips inactive ones. Each slot pulses to 1.1
		// scale and plays its sound, and the next one starts 1.08 s later (0.18 + 0.9).
		for (int i = 0; i < ordenReproduccion.Count; i++) {
			if (ordenReproduccion [i].activeSelf) {
				iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.15f));
				ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().sonido.Play ();
				yield return new WaitForSeconds (0.18f);
				iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1f, "y", 1f, "time", 0.15f));
				yield return new WaitForSeconds (0.9f);
			}
		}
		block = false;
		yield return 0;
	}

	public void playAudio()
	{
		if (block) {
			return;
		}
		// Started by name so that paintGame and corutineCorregir can stop it with the string
		// overload of StopCoroutine.
		StartCoroutine ("playAudioIE");
	}

	public void paintGame() {
		// Stopping playback partway leaves block set, so it is cleared here.
		StopCoroutine ("playAudioIE");
		block = false;
		corregirBtn.SetActive (false);
		// Resets every slot, then keeps only the first level slots active; for example, medium
		// (level 5) shows slots 0 to 4.
		for (int i = 0; i < contenedores.Count; i++) {
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().letsArrastrable = false;
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().letra = string.Empty;
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().letraArrastrada =  string.Empty;
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().numImage = -1;
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().updateNota (incog, null);
			contenedores[i].transform.localScale = new Vector3 (1, 1, 1);
			if (i < level) {
				contenedores[i].SetActive (true);
			} else {
				contenedores[i].SetActive (false);
			}
		}

		for (int i = 0; i< level; i++){
			// Draws a note index for each active slot, and repeats are possible. That one index
			// selects the note name, its image and its sound.
			int num = UnityEngine.Random.Range (0, notas.Count);
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().letra = notas [num];
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().letraArrastrada = notas [num];
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().updateNota (images[num], sonidos[num]);
			contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().numImage = num;
		}

		// Blanks random active slots until bujeros of them are blank. A slot already showing incog
		// is skipped, so no slot is counted twice. A blanked slot becomes droppable and loses its
		// dropped note, while letra keeps the expected answer.
		int bujerosSeteados = 0;
		do
		{
			int execute = UnityEngine.Random.Range (0, 2);
			int numCont = UnityEngine.Random.Range (0, level);
			if (execute == 1 && contenedores[numCont].GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite != incog) {
				contenedores[numCont].GetComponent<PlaceholderJuegoNotasScript> ().letsArrastrable = true;
				contenedores[numCont].GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite = incog;
				contenedores[numCont].GetComponent<PlaceholderJuegoNotasScript> ().letraArrastrada = string.Empty;
				bujerosSeteados++;
			}
		}
		while (bujerosSeteados < bujeros);

		// Shows only as many tiles as there are notes; with unit 2's six notes, tiles 0 to 5 are
		// active.
		for (int i = 0; i < arrastrables.Count; i++) {
			if (i < notas.Count) {
				arrastrables[i].SetActive (true);
				arrastrables[i].GetComponent<ArrastrableJuegoNotasSript> ().nota = notas[i];
				arrastrables[i].GetComponent<ArrastrableJuegoNotasSript> ().letra.sprite = imagesArrastrables[i];
			}
			else {
				arrastrables[i].SetActive (false);
			}
		}
	}

	public void easySel() {
		if (block) {
			return;
		}
		level = 3;
		desselect ();
		// desselect has just greyed every tab, so only the chosen tab ends up highlighted.
		pestanyas [0].color = new Color (255f / 255f, 255f / 255f, 255f / 255f);
		textos [0].color = new Color (26f / 255f, 26f / 255f, 26f / 255f, 1);
		bujeros = 1;
		paintGame ();
	}
	public void medSel() {
		if (block) {
			return;
		}
		level = 5;
		desselect ();
		pestanyas [1].color = new Color (255f / 255f, 255f / 255f, 255f / 255f);
		textos [1].color = new Color (26f / 255f, 26f / 255f, 26f / 255f, 1);
		bujeros = 2;
		paintGame ();
	}
	public void hardSel() {
		if (block) {
			return;
		}
		level = 7;
		desselect ();
		pestanyas [2].color = new Color (255f / 255f, 255f / 255f, 255f / 255f);
		textos [2].color = new Color (26f / 255f, 26f / 255f, 26f / 255f, 1);
		bujeros = 3;
		paintGame ();
	}

	public void toggleInfo() {
		if (info.activeSelf) {
			info.SetActive (false);
		}
		else {
			info.SetActive (true);
		}
	}

	//############MECANICA DE ARRASTRAR Y LANZAR####################

	public void checkArrastrables(GameObject arrastrable) {
		bool existeix = false;
		// Fills each open slot whose hit box contains the tile's drop point, copying the tile's
		// sprite and note name. Slots not marked letsArrastrable never accept a drop, and dropping
		// on an already filled open slot replaces its note.
		foreach (GameObject item in contenedores) {
			if (item.GetComponent<PlaceholderJuegoNotasScript> ().letsArrastrable && IsPointInRT (arrastrable.transform.position, item)) {
				item.GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite = arrastrable.GetComponent<ArrastrableJuegoNotasSript> ().letra.sprite;
				item.GetComponent<PlaceholderJuegoNotasScript> ().letraArrastrada = arrastrable.GetComponent<ArrastrableJuegoNotasSript> ().nota;
				existeix = true;
				snfDentro.Play ();
			}
		}
		// The fail sound plays only when no slot accepted the drop.
		if (!existeix) {
			fail.Play ();
		}
	}

	bool IsPointInRT(Vector2 point,GameObject contenedor)
	{
		// The hit box spans half the rect's width and height around the slot's position, and its
		// top edge is raised by a further 100 units. For example, a 100x100 slot at (0,0) accepts
		// x from -25 to 25 and y from -25 to 125.
		float leftLimit = contenedor.transform.position.x - (contenedor.GetComponent<RectTransform> ().rect.width/4);
		float rightLimit = contenedor.transform.position.x + (contenedor.GetComponent<RectTransform> ().rect.width/4);
		float topLimit = contenedor.transform.position.y + (contenedor.GetComponent<RectTransform> ().rect.height/4);
		float bottomLimit = contenedor.transform.position.y - (contenedor.GetComponent<RectTransform> ().rect.height /4 );
		
		if(point.x >= leftLimit && point.x <= rightLimit)
		{
			if(point.y >= bottomLimit && point.y <= topLimit +100)
			{
				return true;
			}
		}
		return false;
	}

	void Update () {
		bool exists = true;
		// Any active slot still showing the blank sprite keeps the check button hidden.
		for (int i = 0; i < contenedores.Count; i++) {
			if (contenedores[i].GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite == incog && contenedores[i].activeSelf) {
				exists = false;
			}
		}
		if (block) {
			exists = false;
		}
		corregirBtn.SetActive (exists);
	}

	public void corregir() {
		if (block) {
			return;
		}
		// Set before the coroutine starts, so a second press cannot start a parallel check.
		block = true;
		StartCoroutine (corutineCorregir ());
	}
	IEnumerator corutineCorregir() {
		bool bien = true;
		StopCoroutine ("playAudioIE");
		for (int i = 0; i < ordenReproduccion.Count; i++) {
			if (ordenReproduccion [i].activeSelf) {
				// A slot is correct when the dropped note name equals the expected one. Slots that
				// were never blanked always match, because paintGame gives both fields the same
				// note.
				if (!ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().letra.Equals (ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().letraArrastrada)) {
					iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.15f));
					falloLetra.Play ();
					yield return new WaitForSeconds (0.18f);
					// A wrong slot returns to the blank sprite, so Update hides the check button
					// until the slot is refilled.
					ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite = incog;
					iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1f, "y", 1f, "time", 0.15f));
					bien = false;
				} else {
					// A correct slot gets back its original note image through numImage.
					ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().imgletra.sprite = images [ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().numImage];
					iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.15f));
					ordenReproduccion [i].GetComponent<PlaceholderJuegoNotasScript> ().sonido.Play ();
					yield return new WaitForSeconds (0.18f);
					iTween.ScaleTo (ordenReproduccion [i], iTween.Hash ("x", 1f, "y", 1f, "time", 0.15f));
				}
				yield return new WaitForSeconds (0.9f);
			}
		}
		yield return new WaitForSeconds (0.9f);
		// Only a fully correct pass starts a new round. paintGame also clears block, and it is
		// cleared again below for the failing case.
		if (bien) {
			paintGame ();
			exito.SetActive (true);
		}
		block = false;
	}

	public void closeExisto() {
		exito.SetActive (false);
	}
}
