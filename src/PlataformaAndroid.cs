/// <summary>
/// Store target; Textos words anything other than AMAZON or SAMSUNG as Google Play.
/// </summary>
public enum PlataformaAndroid {
	GOOGLE_PLAY, AMAZON, SAMSUNG
}
