using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Full-screen panel that fades in over the screen, in half a second, before another scene is loaded.
/// </summary>
public class PanelFade : MonoBehaviour {
	public IEnumerator goToScene (string sceneName) {
		Image panel = GetComponent<Image> ();
		gameObject.SetActive (true);
		Color color = panel.color;
		for (int step = 0; step <= 10; step++) {
			color.a = step / 10f;
			panel.color = color;
			yield return new WaitForSeconds (0.05f);
		}
		SceneManager.LoadScene (sceneName);
	}
}
