/*
 * Shows an activity-type icon for one exercise entry and, when clicked, opens the viewer that
 * matches the entry's "tipo". update stores the entry and picks a texture. Most types use a
 * per-age list indexed by ActiveUserAge - 1, and types 33, 11 and 555 use single textures. A type
 * without a case keeps the current texture. clickSong parses "tipo" again and does one of four
 * things. It instantiates a video prefab and runs its loadData coroutine, or it puts the entry in
 * GameState.GameData and loads a scene additively, or it opens a file URL. For type 10 it resolves
 * the notebook card from "ficha" and starts loadCard, which waits briefly and loads a scene chosen
 * from the card's Type.
 */
using UnityEngine;
using System;
using System.Collections;
using MiniJSON;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class CancipnPaginasPlaceholderScript : MonoBehaviour {


	public RawImage tipoActividad;


	/// <summary>
	/// These lists are indexed by ActiveUserAge - 1, so age 1 reads element 0. Each list needs at
	/// least as many entries as the highest age in use, or update throws.
	/// </summary>
	public List<Texture> tip1;
	public List<Texture> tip2;
	public List<Texture> tip3;
	public List<Texture> tip4;
	public List<Texture> tip5;

	public List<Texture> tip7;
	public List<Texture> tip8;
	public List<Texture> tip9;
	public List<Texture> tip10;

	public Texture tip33;
	public Texture tip11;
	public Texture tip555;


	/// <summary>
	/// Set by update and read by clickSong, so update must run before a click is handled.
	/// </summary>
	private System.Collections.IDictionary gameData;

	/// <summary>
	/// Chosen in clickSong for type 10 and read by loadCard after its delay.
	/// </summary>
	protected Card notebook;

	public void  update (System.Collections.IDictionary data) {
		gameData = data;

		// "tipo" must be a string holding an integer. A non-string value fails the cast, and
		// non-numeric text makes Int32.Parse throw.
		switch (Int32.Parse((string)gameData["tipo"])){
		case 1:
			tipoActividad.texture = tip1[GameState.Instance.ActiveUserAge -1];
			break;
		case 2:
        // Type 22 shares the icons of type 2.
        case 22:
			tipoActividad.texture = tip2[GameState.Instance.ActiveUserAge -1];
            break;
		case 3:
			tipoActividad.texture = tip3[GameState.Instance.ActiveUserAge -1];
			break;
		case 4:
			tipoActividad.texture = tip4[GameState.Instance.ActiveUserAge -1];
			break;
		case 5:
			tipoActividad.texture = tip5[GameState.Instance.ActiveUserAge -1];
			break;
		case 7:
			tipoActividad.texture = tip7[GameState.Instance.ActiveUserAge -1];
			break;
		case 8:
			tipoActividad.texture = tip8[GameState.Instance.ActiveUserAge -1];
			break;
		case 9:
			tipoActividad.texture = tip9[GameState.Instance.ActiveUserAge -1];
			break;
		case 10:
			tipoActividad.texture = tip10[GameState.Instance.ActiveUserAge -1];
			break;
		case 33:
			tipoActividad.texture = tip33;
			break;
		case 11:
			tipoActividad.texture = tip11;
			break;
		case 555:
			tipoActividad.texture = tip555;
			break;
		}


	}

	public void clickSong ()
	{
		Debug.Log ("Tipo: " + (string)gameData ["tipo"]);
        // Types with no case below, such as 6, do nothing on click.
        switch (Int32.Parse((string)gameData ["tipo"])) {
		case 1:
		case 2:
		case 3:
		case 11:
			// Karaoke
			GameObject karaoke = Instantiate (Resources.Load ("Prefabs/VideoKaraoke", typeof(GameObject))) as GameObject;
			karaoke.SetActive (true);
			// The coroutine runs on this placeholder, not on the new prefab, so it stops if this
			// object is disabled or destroyed.
			StartCoroutine (karaoke.GetComponent<VideoKaraokeScript> ().loadData (gameData));
			break;
        case 22:
        case 33:
            GameObject videoPentagrama = Instantiate(Resources.Load("Prefabs/Videopentagrama", typeof(GameObject))) as GameObject;
            videoPentagrama.SetActive(true);
            StartCoroutine(videoPentagrama.GetComponent<VideoPentagramaScript>().loadData(gameData));

            break;

        case 4:
		case 555:
			// The data goes through GameState because the scene loads separately and reads it
			// there. Additive mode keeps the current scene loaded underneath.
			GameState.Instance.GameData = gameData;
			SceneManager.LoadSceneAsync ("ImagenPentagramaScene", LoadSceneMode.Additive);
			break;
		case 5:
			GameState.Instance.GameData = gameData;
			SceneManager.LoadSceneAsync ("Tipo5Scene", LoadSceneMode.Additive);
			break;
		case 8:
			GameState.Instance.GameData = gameData;
			SceneManager.LoadSceneAsync ("ImagenScene", LoadSceneMode.Additive);
			break;
		case 7 :
			// subTitulo contiene la carpeta a la que queremos acceder
			Application.OpenURL(("file://" + Application.streamingAssetsPath +(string) gameData["subTitulo"]).Replace(" ","%20"));
                break;
		case 9:
			GameObject videoPentagramaMultiple = Instantiate (Resources.Load ("Prefabs/VideoPentagramaMultiple", typeof(GameObject))) as GameObject;
			videoPentagramaMultiple.SetActive (true);
			// Type 9 uses a different prefab but drives it through the same VideoKaraokeScript
			// component as the karaoke types.
			StartCoroutine (videoPentagramaMultiple.GetComponent<VideoKaraokeScript> ().loadData (gameData));
			break;

		case 10:
       
                // The notebook code is the text before the first 'F' of "ficha", using the same
                // rule as the list controller when it looks up scores.
                GameState.Instance.CurrentNotebookCode = gameData["ficha"].ToString().Split(new char[] { 'F' })[0];
                GameState.Instance.CurrentSheetCode = gameData["ficha"].ToString();
                Notebook n = NotebooksController.getNotebookByID(GameState.Instance.CurrentNotebookCode);
                GameState.Instance.CurrentNotebookFolder = n.FolderLocation;

                List<Card> cards = UtilitiesViewers.AgileGetCardsForWorkBook(n);
                // The loop has no break, so if several cards match, the last one wins. If none
                // matches, the notebook field keeps its earlier value.
                foreach (Card notebook in cards)
                {
                    if (gameData["ficha"].Equals(notebook.FolderName))
                    {
                        this.notebook = notebook;
                    }
                }

                // CurrentCard is published before loadCard starts, so the scene that loads can
                // read it from GameState.
                GameState.Instance.CurrentCard = notebook;

                StartCoroutine(loadCard());
            
			break;
		}

	}


	public IEnumerator loadCard ()
	{
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 this wait does not finish.
		yield return new WaitForSeconds (0.1f);

		// The chain is tested in order, so the first test for a type decides; "Arrastre" with
		// HasOrder passes the first branch and reaches the ordered scene.
		if (notebook.Type.Equals ("Arrastre") && !notebook.HasOrder) {
			StartCoroutine (loadCardFromFadeScene ("Arrastre"));
		} else if (notebook.Type.Equals ("Texto")) {
			StartCoroutine (loadCardFromFadeScene ("Texto"));
		} else if (notebook.Type.Equals ("Translation")) {
			StartCoroutine (loadCardFromFadeScene ("SeleccionOrdenadoTexto"));
		} else if (notebook.Type.Equals ("Seleccion") ) {
			StartCoroutine (loadCardFromFadeScene ("SeleccionObjetivos"));
		} else if (notebook.Type.Equals ("Memory")) {
			StartCoroutine (loadCardFromFadeScene ("Memory"));
		} else if (notebook.Type.Equals ("Difference")) {
			StartCoroutine (loadCardFromFadeScene ("Differences"));
		} else if (notebook.Type.Equals ("Pintar")) {
			StartCoroutine (loadCardFromFadeScene ("Paint"));
		} else if (notebook.Type.Equals ("Count")) {
			StartCoroutine (loadCardFromFadeScene ("Contar"));
		} else if (notebook.Type.Equals ("Ahorcado")) {
			StartCoroutine (loadCardFromFadeScene ("Ahorcado"));
		} else if (notebook.Type.Equals ("Crucigrama")) {
			StartCoroutine (loadCardFromFadeScene ("Crucigrama"));
		} else if (notebook.Type.Equals ("Laberinto")) {
			StartCoroutine (loadCardFromFadeScene ("Laberinto"));
		} else if (notebook.Type.Equals ("Wordsearch")) {
			StartCoroutine (loadCardFromFadeScene ("SopaLetrasScene"));
		} else if (notebook.Type.Equals ("Puzzle")) {
			// Puzzle cards reuse the "Arrastre" scene.
			StartCoroutine (loadCardFromFadeScene ("Arrastre"));
		} else if (notebook.Type.Equals ("Libre")) {

			StartCoroutine (loadCardFromFadeScene ("Libre"));
		} else if (notebook.Type.Equals ("Trazo")) {
			StartCoroutine (loadCardFromFadeScene ("Trazo"));
		} else if (notebook.Type.Equals ("SelectPaint")) {
			StartCoroutine (loadCardFromFadeScene ("PintarSeleccion"));
		} else if (notebook.Type.Equals ("Arrastre")) {
			if (notebook.HasOrder) {
				StartCoroutine (loadCardFromFadeScene ("SeleccionArrastreOrdenadoInternacional"));
			} else {
				StartCoroutine (loadCardFromFadeScene ("Arrastre"));
			}
		} else if (notebook.Type.Equals ("Memory")) {
			StartCoroutine (loadCardFromFadeScene ("Memory"));
		} else if (notebook.Type.Equals ("Difference")) {
			StartCoroutine (loadCardFromFadeScene ("Differences"));
		} else if (notebook.Type.Equals ("Ahorcado")) {
			StartCoroutine (loadCardFromFadeScene ("Ahorcado"));
		}
	}
	/// <summary>
	/// Waits one frame and then loads in the default Single mode, which unloads every open scene,
	/// including the additive ones. Unlike the thumbnail version, this one leaves FromPopUp
	/// unchanged.
	/// </summary>
	private IEnumerator loadCardFromFadeScene (string sceneName)
	{
		yield return 0;
		SceneManager.LoadSceneAsync (sceneName);
	}

}
