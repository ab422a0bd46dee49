/*
 * A draggable note tile. Beginning a drag plays the click clip and saves the start position. The
 * tile then follows the pointer, and on release it asks the parent game to check the drop before
 * snapping back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArrastrableJuegoNotasSript : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public AudioClip click;
	public AudioClip bounce;
	public Image letra;
	public string nota;
	public JuegoNotasScript parent;
	private Vector3 posIni;

	public void OnBeginDrag(PointerEventData eventData) {
		GetComponent<AudioSource>().clip = click;
		GetComponent<AudioSource>().Play();
		posIni = transform.position;
	}

	public void OnDrag(PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData) {
		Debug.Log("OnEndDrag");
		parent.checkArrastrables (gameObject);
		transform.position = posIni;
	}
}
