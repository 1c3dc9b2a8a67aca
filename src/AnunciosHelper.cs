/*
 * Manages interstitial and rewarded ads from one persistent MonoBehaviour reached through
 * GetInstance. On the AdMob platforms, RequisitarAnuncio loads an interstitial and MostrarAnuncio
 * shows it. The close handler only raises a flag, which Update consumes to start the cooldown and
 * raise AoFechar. On Amazon, AguardarAmazonAd polls the helper until the ad is gone and then does
 * the same. Rewarded results go into static fields that Update notices once and hands to
 * DelayRetornoReward, which raises AoRetornarRewarded and loads the next video.
 */
using UnityEngine;
using System.Collections;

//Google Mobile Ads
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;

public class AnunciosHelper : MonoBehaviour
{
	public delegate void FechouAnuncio();
	public delegate void RespostaRewarded (ResultadoRewarded res);

	public event FechouAnuncio AoFechar;
	public event RespostaRewarded AoRetornarRewarded;

	/// <summary>
	/// Seconds of game time after a closed interstitial during which TemAnuncio reports no ad; a
	/// finished rewarded video doubles it.
	/// </summary>
	static private float intervaloEntreAnuncios = 35;
	
	static private string appId = "YOUR_ADMOB_APP_ID";
	static private string requestId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	
	static private string rewardedRequestId = "YOUR_ADMOB_REWARDED_UNIT_ID";
	
	private static AnunciosHelper instance;
	private InterstitialAd anuncio;
	private RewardBasedVideoAd rewardBasedVideo;
    private static AmazonAdsHelper amazonHelper;
    
    private static bool removeuAds = false;
    private static bool carregandoAnuncio = false;
    
    private static bool poucaMemoria = false;
    /// <summary>
    /// Time.time until which interstitials are held back; an ad closed at t=100 gives 135, so
    /// TemAnuncio stays false until t passes 135.
    /// </summary>
    private static float tmpUltimoAdVisto = 0;
    
    //Opções
    private static bool processouRetornoRewarded = false;
    
    //Controles
    private static ResultadoRewarded resultadoRewarded;
    
    /// <summary>
    /// Set by the reward event and read when the video closes to choose between CONCLUIDO and
    /// CANCELADO.
    /// </summary>
    private bool recebeuRewared;
    
    /// <summary>
    /// Set when the interstitial closes, which the plug-in may report off the main thread.
    /// </summary>
    private bool fechouAnuncio;
    
    public static bool RemoveuAds(){
        return removeuAds;
    }
    
    /// <summary>
    /// Persists the removal under the RmvAds key, which Awake reads back, so interstitial requests
    /// and showing stop in this session and in later ones.
    /// </summary>
    public static void RemoverAds(){
        PlayerPrefs.SetInt("RmvAds", 1);
        PlayerPrefs.Save();
        removeuAds = true;
    }
    
    public static bool CarregandoAnuncio(){
        return carregandoAnuncio;
    }
	
	/// <summary>
	/// Answers only after the cooldown. An existing AdMob interstitial decides on its own;
	/// otherwise the Amazon helper is asked. Finding a ready ad also clears the loading flag.
	/// </summary>
	public bool TemAnuncio(){
        bool res = false;
        if(Time.time > tmpUltimoAdVisto){
	        if(GetAnuncio() != null){
	            if(anuncio.IsLoaded()){
                    carregandoAnuncio = false;
                    res = true;
	            }
	        }else if(amazonHelper != null){
                if(amazonHelper.AdPronto()){
                    carregandoAnuncio = false;
                    res = true;
                }
	        }
        }
		return res;
	}
	
	private InterstitialAd GetAnuncio(){
		return anuncio;
	}
	
	/// <summary>
	/// Each Awake replaces the static instance, so GetInstance returns the most recently awoken
	/// component.
	/// </summary>
	void Awake(){
		instance = this;
        if(PlayerPrefs.HasKey("RmvAds") && PlayerPrefs.GetInt("RmvAds") == 1){
			removeuAds = true;
		}
		// AdMob serves the GOOGLE_PLAY and SAMSUNG platforms and Amazon serves AMAZON; on Amazon the
		// helper is never created when ads were removed.
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY || GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG){
		    MobileAds.Initialize (appId);
    		//Rewarded
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON && !removeuAds){
		    amazonHelper = new AmazonAdsHelper();
			amazonHelper.Init ();
        }
		//Criando handler para o low Memory
		Application.lowMemory += OnLowMemory;
	}

    /// <summary>
    /// Sets a flag that nothing in this class clears, so rewarded loading stays off for the rest of
    /// the session, and frees unused assets.
    /// </summary>
    void OnLowMemory () {
        poucaMemoria = true;
        Resources.UnloadUnusedAssets();
    }
	
	/// <summary>
	/// Waits two seconds for the Amazon ad to appear, then polls once a second until it is no
	/// longer showing before starting the cooldown and raising AoFechar.
	/// </summary>
	IEnumerator AguardarAmazonAd(){
		yield return new WaitForSeconds (2);
		while(amazonHelper.MostrandoAnuncio()){
			yield return new WaitForSeconds (1);
		}
		tmpUltimoAdVisto = Time.time + intervaloEntreAnuncios;
		AoFechar();
	}
	
	public static AnunciosHelper GetInstance(){
		return instance;
	}

	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	public void RequisitarAnuncio (){
        if(removeuAds){
            return;
        }
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY || GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG){
			Debug.Log ("Requisitando Anuncio AdMob Intersticial (Starting ad)");
			// The previous interstitial is destroyed before a new one is built, because each
			// request creates a fresh object with its own handlers.
			if (anuncio != null) {
				anuncio.Destroy ();
			}
			anuncio = new InterstitialAd (requestId);
			anuncio.OnAdLoaded += HandleOnAdLoaded;
			anuncio.OnAdOpening += HandleOnAdOpened;
			anuncio.OnAdClosed += HandleOnAdClosed;
			anuncio.OnAdLeavingApplication += HandleOnAdLeavingApplication;
			AdRequest request = new AdRequest.Builder ().Build ();
			anuncio.LoadAd (request);
            // Stays true until TemAnuncio finds the ad loaded.
            carregandoAnuncio = true;
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON && amazonHelper != null){
			amazonHelper.RequisitarAd();
		}
	}
	
	public void MostrarAnuncio(){
        if(removeuAds){
            return;
        }
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY || GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG){
		    // If the interstitial has not loaded, nothing is shown and no close event follows.
		    if (anuncio.IsLoaded ()) {
                AnalyticsHelper.AnuncioFoiIniciado(false, AdvertisingNetwork.AdMob, "Tela de Pontos");
				anuncio.Show ();
			}
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON && amazonHelper != null){
			// The Amazon path has no close handler, so the coroutine detects the close here.
			amazonHelper.MostrarAd();
			StartCoroutine(AguardarAmazonAd());
		}
	}

    private void HandleOnAdLoaded (object sender, System.EventArgs args)
		{
    }

    private void HandleOnAdOpened (object sender, System.EventArgs args)
		{
    }

    private void HandleOnAdClosed (object sender, System.EventArgs args)
		{
		// Only stores the close; the cooldown and AoFechar run from Update, on the main thread.
		fechouAnuncio = true;
    }

    private void HandleOnAdLeavingApplication (object sender, System.EventArgs args)
		{
    }
	
	/// <summary>
	/// Resets the result first so Update does not report the previous video again; under low memory,
	/// or where there is no AdMob video (Amazon), no new video is loaded.
	/// </summary>
	public void RequisitarRewardedAd (){
		resultadoRewarded = ResultadoRewarded.SEM_RESPOSTA;
        recebeuRewared = false;
        if(poucaMemoria || rewardBasedVideo == null){
           return;
        }
		Debug.Log ("Requisitando Anuncio AdMob Rewarded (Starting ad)");
        AdRequest request = new AdRequest.Builder ().Build ();
        rewardBasedVideo.LoadAd(request, rewardedRequestId);
	}
	
	public void MostrarRewardedAd (){
		if (rewardBasedVideo.IsLoaded ()) {
            rewardBasedVideo.Show ();
		}
	}
	
	public bool TemRewardedAd (){
		bool res = false;
		// The video exists only on the AdMob platforms.
		if (rewardBasedVideo != null) {
			res = rewardBasedVideo.IsLoaded ();
		}
		return res;
	}
	
    public void HandleRewardBasedVideoClosed (object sender, System.EventArgs args)
	{
        Debug.Log ("HandleRewardBasedVideoClosed event received");
        // Clearing the flag lets Update pick up the result set here; the result is CONCLUIDO only
        // if the reward event arrived before the close.
        processouRetornoRewarded = false;
        if(!recebeuRewared){
		  resultadoRewarded = ResultadoRewarded.CANCELADO;
        }else{
        	resultadoRewarded = ResultadoRewarded.CONCLUIDO;
        }
    }

    public void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log (
            "HandleRewardBasedVideoRewarded event received for " 
                        + amount.ToString () + " " + type);
        recebeuRewared = true;
    }
				
	void Update(){
        if(fechouAnuncio){
            fechouAnuncio = false;
            tmpUltimoAdVisto = Time.time + intervaloEntreAnuncios;
            AoFechar();
        }
        // Fires once per result: the flag blocks repeats until the next video closes, and
        // RequisitarRewardedAd later resets the result to SEM_RESPOSTA.
        if(!processouRetornoRewarded && resultadoRewarded != ResultadoRewarded.SEM_RESPOSTA){
			processouRetornoRewarded = true;
			StartCoroutine(DelayRetornoReward());
		}
	}
	
	IEnumerator DelayRetornoReward(){
		// Waits 0.2 s and then reports. Only a completed video pushes the interstitial cooldown
		// out, to 70 seconds with the default interval. Either way, a new video is requested
		// afterwards.
		yield return new WaitForSeconds(0.2f);
		if (resultadoRewarded == ResultadoRewarded.CONCLUIDO) {
			tmpUltimoAdVisto = Time.time + intervaloEntreAnuncios*2;
			AoRetornarRewarded(ResultadoRewarded.CONCLUIDO);
		} else {
			AoRetornarRewarded(ResultadoRewarded.CANCELADO);
		} 
        RequisitarRewardedAd();
	}
}
