/*
 * Shows one song-sheet thumbnail: zero to three stars and a background tint taken from the stored
 * score, plus a preview image from StreamingAssets. Clicking it opens the matching card's scene.
 * The list controller calls update once after creating the thumbnail and calls updateAfterModify
 * after progress is erased. clickSong derives the notebook and sheet codes from "ficha", finds the
 * card whose FolderName equals "ficha", publishes it in GameState and starts loadCard. loadCard
 * picks the scene from the card Type, and loadCardFromFadeScene sets FromPopUp before loading it.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
public class CancipnPlaceholderScript : MonoBehaviour {

	/// <summary>
	/// The stars are cumulative: a score of n shows stars 1 to n.
	/// </summary>
	public GameObject estrella1, estrella2, estrella3;

	public Image mini;


	private System.Collections.IDictionary gameData;

	protected Card notebook;

	/// <summary>
	/// With 1 or 2 stars this method only switches stars on, so higher stars keep whatever active
	/// state the instance already had. Values outside 0–3 change no star but still set the tint.
	/// </summary>
	public void  update (System.Collections.IDictionary data, int stars) {
		gameData = data;
        switch (stars)
        {
            case 0:
                estrella1.gameObject.SetActive(false);
                estrella2.gameObject.SetActive(false);
                estrella3.gameObject.SetActive(false);
                break;
            case 1:
                estrella1.gameObject.SetActive(true);
                break;
            case 2:
                estrella1.gameObject.SetActive(true);
                estrella2.gameObject.SetActive(true);
                break;
            case 3:
                estrella1.gameObject.SetActive(true);
                estrella2.gameObject.SetActive(true);
                estrella3.gameObject.SetActive(true);
                break;
        }
        // The tint depends only on whether any star was earned, so scores 1, 2 and 3 give the same
        // color.
        if (stars>0){
            gameObject.GetComponent<Image>().color = new Color(78f / 255f, 148f / 255f, 202f / 255f);

        }else {
            gameObject.GetComponent<Image>().color = new Color(249f / 255f, 180f / 255f, 59f / 255f);

        }
        // For example, ficha "N2F05" loads streamingAssetsPath/miniaturas/N2F05.png. If the file
        // is missing, the sprite becomes null.
        string path = Application.streamingAssetsPath + "/miniaturas/" + (string)gameData ["ficha"] +".png";
		mini.sprite = LoadSprite(path);
	}

    public void updateAfterModify()
    {
        var db = new DBManager();
        // Builds the same key as the list controller: the notebook code before the first 'F' plus
        // the full ficha. Unlike update, every star is set explicitly here, so a lowered score
        // also hides stars.
        int stars = db.getScore(((string)gameData["ficha"]).Split(new char[] { 'F' })[0], gameData["ficha"].ToString()).Stars;
        switch (stars)
        {
            case 0:
                estrella1.gameObject.SetActive(false);
                estrella2.gameObject.SetActive(false);
                estrella3.gameObject.SetActive(false);
                break;
            case 1:
                estrella1.gameObject.SetActive(true);
                estrella2.gameObject.SetActive(false);
                estrella3.gameObject.SetActive(false);
                break;
            case 2:
                estrella1.gameObject.SetActive(true);
                estrella2.gameObject.SetActive(true);
                estrella3.gameObject.SetActive(false);
                break;
            case 3:
                estrella1.gameObject.SetActive(true);
                estrella2.gameObject.SetActive(true);
                estrella3.gameObject.SetActive(true);
                break;
        }
        if (stars > 0)
        {
            gameObject.GetComponent<Image>().color = new Color(78f / 255f, 148f / 255f, 202f / 255f);

        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color(249f / 255f, 180f / 255f, 59f / 255f);

        }

    }


	/// <summary>
	/// Returns null for an empty path or a missing file. The 1×1 texture is only a starting size,
	/// because LoadImage resizes it to the image's dimensions. The sprite covers the whole texture
	/// with a centred pivot.
	/// </summary>
	private Sprite LoadSprite(string path)
	{
		Debug.Log ("path: " + path);
		if (string.IsNullOrEmpty(path)) return null;
		if (System.IO.File.Exists(path))
		{
			byte[] bytes = System.IO.File.ReadAllBytes(path);
			Texture2D texture = new Texture2D(1, 1);
			texture.LoadImage(bytes);

			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		Debug.Log("Falllo no existe la imagen");
		return null;
	}

	public void clickSong ()
	{
        // The text before the first 'F' of "ficha" becomes the notebook code, and the whole
        // "ficha" becomes the sheet code.
        GameState.Instance.CurrentNotebookCode = gameData ["ficha"].ToString().Split(new char[]{ 'F' })[0];
        GameState.Instance.CurrentSheetCode = gameData ["ficha"].ToString();
		Notebook n = NotebooksController.getNotebookByID(GameState.Instance.CurrentNotebookCode);
        Debug.Log(" GameState.Instance.CurrentNotebookCode: " + GameState.Instance.CurrentNotebookCode);
		GameState.Instance.CurrentNotebookFolder = n.FolderLocation;
        Debug.Log(" GameState.Instance.CurrentNotebookFolder: " + GameState.Instance.CurrentNotebookFolder);
        List<Card> cards = UtilitiesViewers.AgileGetCardsForWorkBook(n);
		// The loop does not stop at the first match, so the last card whose FolderName equals
		// "ficha" is kept. With no match, the field keeps its previous value.
		foreach (Card notebook in cards)
		{
			if (gameData["ficha"].Equals(notebook.FolderName))
			{
				this.notebook = notebook;
			}	
		}

		// The card is stored in GameState before the scene loads, so the card scene can read it.
		GameState.Instance.CurrentCard = notebook;

		StartCoroutine(loadCard());
	}

	public IEnumerator loadCard ()
	{
		// The wait uses scaled time, so it stalls while Time.timeScale is 0.
		yield return new WaitForSeconds (0.1f);

		// The first matching branch decides; an "Arrastre" card with HasOrder passes the first
		// branch and reaches the later one that loads the ordered scene.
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
			// Puzzle cards are sent to the same scene as plain "Arrastre" cards.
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
	/// Waits one frame, then sets FromPopUp to true. The list controller's Start and goBack reset
	/// it to false. Single-mode loading replaces every open scene.
	/// </summary>
	private IEnumerator loadCardFromFadeScene (string sceneName)
	{
		yield return 0;
        GameState.Instance.FromPopUp = true;

        SceneManager.LoadSceneAsync (sceneName);
	}


}
