/*
 * Builds the song list for the interactive-activities screen from a per-user JSON file. Start
 * reads "ejercicios.json" from a folder named after the active user's age and language and keeps
 * the "canciones" entries whose "tipo" is the string "10". For each kept entry it creates one
 * thumbnail from the prefab, passing the star score stored for that sheet, and then adds one
 * trailing element. The thumbnails are kept in miniaturas so that borrarProgreso can clear the
 * user's records and have each thumbnail reread its score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CancionesControllerScript : MonoBehaviour {
	public GameObject m_ThumbnailItemPrefab;
	public GameObject parentLayout, lastElement;
	/// <summary>
	/// Only the entries that passed the "tipo" filter in Start, in the order the JSON dictionary
	/// yields its keys.
	/// </summary>
	private List<System.Collections.IDictionary> listaCanciones ;
    private List<GameObject> miniaturas;
    public Text titleTxt, btnReiniciar;
	// Use this for initialization
	void Start () {
        GameState.Instance.FromPopUp = false;
		listaCanciones = new List<System.Collections.IDictionary> ();
        miniaturas = new List<GameObject>();
        titleTxt.text =  Utilities.getLocalizedMessage ("actividadesInteractivas");
        btnReiniciar.text = Utilities.getLocalizedMessage("btnReiniciar");
        DBManager db = new DBManager();
        // For example, age 3 and language "es" give persistentDataPath/3_es/ejercicios.json.
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, GameState.Instance.ActiveUserAge + "_" + GameState.Instance.ActiveUserLanguage + "/ejercicios.json");
		if (System.IO.File.Exists(filePath))
		{
			string dataAsJson = System.IO.File.ReadAllText(filePath);
			var jsonObj = (System.Collections.IDictionary) MiniJSON.Json.Deserialize (dataAsJson);
			var songList = (System.Collections.IDictionary)jsonObj["canciones"];

            foreach (var key in songList.Keys)
			{
                Debug.Log("cancion: " + ((System.Collections.IDictionary)songList[key])["tipo"]);
                // Equals is called on the stored object, so only a string value "10" matches. A
                // missing "tipo" throws here.
                if (((System.Collections.IDictionary)songList[key])["tipo"].Equals("10"))
                {
                    listaCanciones.Add((System.Collections.IDictionary)songList[key]);
                }
			}

			for (int i = 0;  i < listaCanciones.Count ; i ++)
			{
                System.Collections.IDictionary data = listaCanciones[i];
                if (data["tipo"].Equals("10"))
                {
                    CancipnPlaceholderScript newItem = Instantiate(m_ThumbnailItemPrefab.gameObject).GetComponent<CancipnPlaceholderScript>();
                    newItem.transform.SetParent(parentLayout.transform, false);
                    newItem.gameObject.SetActive(true);
                    // The notebook code is the part of "ficha" before the first 'F', and the full
                    // "ficha" is the sheet code. For example, "N2F05" gives notebook "N2" and
                    // sheet "N2F05".
                    newItem.update(data, db.getScore(((string)data["ficha"]).Split(new char[] { 'F' })[0], data["ficha"].ToString()).Stars);
                    miniaturas.Add (newItem.gameObject);
                }
				
			}
            // This is created after the loop so it sits last among the parentLayout children.
            GameObject elm = Instantiate(lastElement.gameObject);
            elm.transform.SetParent(parentLayout.transform, false);
            elm.gameObject.SetActive(true);

        }
		else
		{
			Debug.LogError("Cannot find file!");
		}
	}

	public void borrarProgreso()
    {
		Debug.Log ("Borrar progreso");
        DBManager db = new DBManager();
		// The records are deleted first, so every updateAfterModify call below reads the cleared
		// scores from the database.
		db.deleteRecordsUser ();

        foreach (GameObject gm in miniaturas)
        {
            gm.GetComponent<CancipnPlaceholderScript>().updateAfterModify();

        }
		
	}

	
	public void goBack()
	{
        GameState.Instance.FromPopUp = false;
        SceneManager.UnloadScene("ActividadesInteractivasScene");
	}
}
