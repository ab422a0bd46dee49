/*
 * Drives the top bar of the book view. It colors itself and its unit thumbnails by user age,
 * highlights the active unit, and routes taps to pages, the index, help, the metronome and the
 * games. Start picks the background color for ages 1–6, copies it onto several images, hides the
 * game button for ages 5 and 6, and hides thumbnails 11–14 above age 4. Update polls GameState
 * every frame, toggles the game button, and when ActiveUserUnit changes it clears all highlights
 * with desselect and highlights the new unit. touched and touchedIndex write ActiveUserUnit and
 * ask the parent view to change page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UpperBarScript : MonoBehaviour {

	public Image colorSuperior, colorInferior, colorFondo, m1, m2, m3, m4, m5, m6;
	public GameObject metronomoScreen;
	public GameObject botoneraInferior,juegoBtn,initElement;
	public RawImage indexBtn;
	public List<Text> textos;
	public List<Image> minis;
	/// <summary>
	/// Holds the unit highlighted last. Update compares it with GameState, so the highlight is
	/// redrawn only when the unit changes.
	/// </summary>
	int activeunit;

	public PanelFade fadeController;
	public MainViewScript parent;
	public bool isDemo = false;

	public Image info;
	public List<Sprite> infos;
	bool metronomeActive;
	void Start () {
		// infos is indexed by ActiveUserAge - 1, so it needs an entry for every age in use.
		info.sprite = infos[GameState.Instance.ActiveUserAge-1];

		switch (GameState.Instance.ActiveUserAge){
		case 1:
			colorFondo.color = new Color (39f / 255f, 125f / 255f, 121f / 255f, 1);

			break;
		case 2:
			colorFondo.color = new Color (152f / 255f, 107f / 255f, 126f / 255f, 1);

			break;			
		case 3:
			colorFondo.color = new Color (77f / 255f, 136f / 255f, 149f / 255f, 1);

			break;
		case 4:
			colorFondo.color = new Color (106f / 255f, 142f / 255f, 76f / 255f, 1);

			break;
		case 5:
			colorFondo.color = new Color (171f / 255f, 157f / 255f, 115f / 255f, 1);
			juegoBtn.SetActive(false);
			break;
		case 6:
			colorFondo.color = new Color (109f / 255f, 168f / 255f, 175f / 255f, 1);
			juegoBtn.SetActive(false);
			break;
		}

		minis[0].color = colorFondo.color;
		m1.color = colorFondo.color;
		m6.color = colorFondo.color;
		m5.color = colorFondo.color;
		m4.color = colorFondo.color;
		m3.color = colorFondo.color;
		m2.color = colorFondo.color;
		if (GameState.Instance.ActiveUserAge > 4)
		{
			// Hides thumbnails 11 through 14, since the upper bound 15 is excluded. minis
			// therefore needs at least 15 entries.
			for (int i  = 11; i< 15 ; i++)
			{
				minis[i].gameObject.SetActive(false);
			}
		}
	}
	public void openHelp()
	{
		GameObject screenPrefab = Instantiate(Resources.Load("Prefabs/Leyenda", typeof(GameObject))) as GameObject;
		screenPrefab.SetActive(true);
	}

	public void IsDemoVersion()
	{
		isDemo = true;
		// Dims and disables the buttons of thumbnails 2–14 and dims the matching texts, leaving
		// units 0 and 1 usable.
		for (int i= 2; i< 15;i++ )
		{
			minis[i].color = new Color(1,1,1,0.5f);
			minis[i].gameObject.GetComponent<UnityEngine.UI.Button>().enabled=false;

		}
		for (int i =2; i< 15;i++)
		{
			textos[i].color = new Color(1,1,1,0.5f);
		}
	}

	public void goMetronomo()
	{
		// A time of 0 makes the metronome screen jump to full scale at once.
		iTween.ScaleTo(metronomoScreen, iTween.Hash("x",1f, "y",1f, "time",0f));
	}
	void Update()
	{
		// A unit below 2 hides the game button. Otherwise it is shown only for ages below 5, and
		// for older users it stays as Start left it.
		if (GameState.Instance.ActiveUserUnit < 2) {
			juegoBtn.SetActive (false);
		} else if (GameState.Instance.ActiveUserAge < 5)  {
			juegoBtn.SetActive (true);
		}
		if (activeunit != GameState.Instance.ActiveUserUnit) {
			activeunit = GameState.Instance.ActiveUserUnit;
			// -1 is the value touchedIndex sets for the index page. Returning here keeps the index
			// highlight that touchedIndex applied.
			if (activeunit == -1) {
				return;
			}
			// desselect resets every text and thumbnail and reapplies demo dimming, so the active
			// unit must be highlighted after it.
			desselect();
			minis [activeunit].color = colorFondo.color;
			textos [activeunit].color = new Color (1, 1, 1, 1);

		}
	}
	public void desselect()
	{
		foreach(Text t in textos)
		{
			t.color = new Color (0, 0, 0, 0.3f);
		}

		foreach(Image img in minis)
		{
			img.color = new Color (241/255f, 236/255f, 210/255f, 1);
		}
		indexBtn.color = new Color (0, 0, 0, 0.3f);
		if (isDemo)
		{
			IsDemoVersion();
		}
	}

	public void touched(GameObject tocado)
	{
		IndexesScript indexes = new IndexesScript ();

		// A label of "P" maps to unit 0 and its page. Any other label is parsed as a number after
		// removing spaces, and non-numeric text makes Int32.Parse throw. For example, label "3 "
		// selects unit 3 and page getPageForUnit(3) + 2.
		if (tocado.GetComponentInChildren<Text>().text.Equals("P"))
		{
			GameState.Instance.ActiveUserUnit = 0;
			GameState.Instance.CurrentPageBookSelected = indexes.getPageForUnit (GameState.Instance.ActiveUserUnit);

		}else
		{
			GameState.Instance.ActiveUserUnit = Int32.Parse(tocado.GetComponentInChildren<Text>().text.Replace(" ", string.Empty));
			GameState.Instance.CurrentPageBookSelected =  indexes.getPageForUnit (GameState.Instance.ActiveUserUnit) + 2;
		}

		parent.goToPage(GameState.Instance.CurrentPageBookSelected);

	}

	public void touchedIndex(GameObject tocado)
	{
		botoneraInferior.SetActive (false);
		Debug.Log("Tocado index ");
		desselect();
		GameState.Instance.ActiveUserUnit = -1;
		activeunit = -1;
		// Index 15 is the index thumbnail, so minis needs 16 entries.
		minis[15].color = colorFondo.color;
		indexBtn.color = new Color (1, 1, 1, 1);
		parent.goToIndex();
	}

	public void goBack()
	{
		StartCoroutine(fadeController.goToScene("AgeSelectorScene"));
	}
	public void goPentagrama()
	{
		SceneManager.LoadScene("PentagramaScene", LoadSceneMode.Additive);
	}
	public void goInteractivas()
	{
		// Ages 1 and 2 open JuegoPreludi1Scene, and older ages open JuegoNotas. Both are loaded
		// additively over the book.
		if (GameState.Instance.ActiveUserAge > 2)
		{
			SceneManager.LoadScene("JuegoNotas", LoadSceneMode.Additive);
		}else
		{
			SceneManager.LoadScene("JuegoPreludi1Scene", LoadSceneMode.Additive);
		}
	}

	public void goToIndex()
	{
		// Uses fixed page 4 and leaves ActiveUserUnit unchanged.
		GameState.Instance.CurrentPageBookSelected = 4;
		parent.goToPage(GameState.Instance.CurrentPageBookSelected);
	}
}
