/*
 * Holds one slot's expected note, dropped note, shown image and sound. updateNota swaps the image
 * and the clip together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceholderJuegoNotasScript : MonoBehaviour {

	public string letra;
	public string letraArrastrada;
	public Image imgletra;
	public AudioSource sonido;
	public bool letsArrastrable;
	public int numImage = -1;

	public void updateNota(Sprite img, AudioClip audio) {
		imgletra.sprite = img;
		sonido.clip = audio;
	}
} 
// POJO
[System.Serializable]
public class cartaJuego
{
	public Sprite img;
	public AudioClip sndClip;
}
