using System.Collections;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Video prefab of a book page item: plays the item's video from StreamingAssets/videos/<ficha>.mp4.
/// </summary>
public class VideoKaraokeScript : MonoBehaviour {
	public VideoPlayer videoPlayer;

	public IEnumerator loadData (IDictionary data) {
		videoPlayer.url = Application.streamingAssetsPath + "/videos/" + (string) data ["ficha"] + ".mp4";
		videoPlayer.Play ();
		yield return null;
	}
}
