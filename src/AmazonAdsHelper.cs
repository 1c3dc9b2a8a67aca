/*
 * Drives the Amazon Android interstitial SDK through Unity's Java bridge: Init sets the app key,
 * RequisitarAd creates and loads an interstitial bound to the current Unity activity, and the
 * remaining methods show it or query it, returning false before any request.
 */
using UnityEngine;

public class AmazonAdsHelper
{
	private AndroidJavaClass adRegistration;
	private AndroidJavaObject interstitialAd;
	private float momentoUltimaRequisicao;
		
	public void Init ()
	{
		adRegistration = new AndroidJavaClass ("com.amazon.device.ads.AdRegistration"); 
		if (adRegistration != null) {
			adRegistration.CallStatic ("setAppKey", "YOUR_AMAZON_APP_KEY"); 
		}
	}
	
	
	public void RequisitarAd ()
	{
		if (momentoUltimaRequisicao > Time.time) {
			return;
		}
		// Throttles requests to one per 25 seconds of game time, so a request at t=10 ignores
		// further calls until t=35.
		momentoUltimaRequisicao = Time.time + 25;
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic <AndroidJavaObject> ("currentActivity");
		interstitialAd = new AndroidJavaObject ("com.amazon.device.ads.InterstitialAd", activity); 
		if (interstitialAd != null) {
			interstitialAd.Call <bool>("loadAd");
		}
	}
	
	public bool AdPronto ()
	{
		bool encontrou = false;
		if (interstitialAd != null) {
			encontrou = interstitialAd.Call<bool> ("isReady");
		}
		return encontrou;
	}
	
	
	public void MostrarAd ()
	{
		if (interstitialAd != null) {
			interstitialAd.Call<bool>("showAd");
		}
	}
	
	public bool MostrandoAnuncio ()
	{
		bool mostrando = false;
		if (interstitialAd != null) { 
			mostrando = interstitialAd.Call<bool> ("isShowing");
		}
		return mostrando;
	}
}
