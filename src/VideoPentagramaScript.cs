/// <summary>
/// Staff video prefab; it loads and plays its video as the karaoke one does.
/// </summary>
public class VideoPentagramaScript : VideoKaraokeScript {
}
