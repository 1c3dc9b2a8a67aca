/*
 * Runs the splash screen: picks a random splash image, starts online setup and the loading bar in
 * parallel, applies the shadow setting and starts push notifications. The bar coroutine decides
 * when to leave for the Menu scene, while the online coroutine signs in and requests ads on its
 * own timing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
	public Image barra;
	public Image imgSplash;
	public float duracao = 4;
	float pct;
	public UnityEngine.UI.Text pressionarBotao;
	public GameObject grupoBarra;
	bool amazonTV = false;
	Textos textos;
	public Sprite[] telasSplash; 

	void Start () 
	{
		pct = 0;
		if(telasSplash != null && telasSplash.Length > 0)
		{
			// Random.Range with ints excludes the upper bound, so the index stays valid.
			Sprite spr = telasSplash[Random.Range(0, telasSplash.Length)];
			if(spr && imgSplash){
				imgSplash.sprite = spr;
			}
		}
		StartCoroutine (CarregarConteudoOnline ());
		StartCoroutine(CarregarJogo());
		SombrasHelper.Setup();
		
		OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened(HandleNotificationOpened).EndInit();
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
		
	}

	IEnumerator CarregarConteudoOnline ()
	{
		//Google Social
		if (GameInfo.GetPlataformaAndroid () == PlataformaAndroid.GOOGLE_PLAY) 
		{
			if (PlayerPrefs.HasKey ("Social"))
			{
				int vl = PlayerPrefs.GetInt ("Social");
				// Sign-in is attempted only on the Google Play build and only when the "Social"
				// preference is stored as 1.
				if (vl == 1) {
					SocialHelper.Logar();
				}
			}
		}

		// The waits spread sign-in, the banner request and the rewarded-ad request one second
		// apart.
		yield return new WaitForSeconds(1);
	
		AnunciosHelper adHelper = AnunciosHelper.GetInstance();
		if(adHelper != null)
		{
			adHelper.RequisitarAnuncio();
		}

		yield return new WaitForSeconds(1);
		if(adHelper != null)
		{
			adHelper.RequisitarRewardedAd();
		}
	}

	IEnumerator CarregarJogo()
	{
		while (pct < 1) {
			barra.fillAmount = pct;
			// Progress depends on time, not on loading: with duracao 4 each frame adds
			// deltaTime/4, so the bar fills in about four seconds at any frame rate.
			pct += Time.deltaTime / duracao;
			yield return new WaitForEndOfFrame();
		}
		pct = 1;
		barra.fillAmount = pct;
		SairSplash();
	}

	void SairSplash()
	{
		// On this Amazon device model the scene does not load at once; it shows a blinking prompt,
		// and Update loads Menu after joystick button 0.
		if (GameInfo.GetPlataformaAndroid () == PlataformaAndroid.AMAZON && SystemInfo.deviceModel.ToLower ().Contains ("aft") ) {
			grupoBarra.SetActive (false);
			textos = Textos.GetInstance ();
			pressionarBotao.text = textos.GetMsgBotaoStart ();
			pressionarBotao.gameObject.SetActive (true);
			amazonTV = true;
		} else {
			SceneManager.LoadScene ("Menu");
		}
	}

	void Update()
	{
		if (amazonTV) 
		{
			// PingPong moves the alpha from 0 to 1 and back every two seconds.
			pressionarBotao.color = new Color (1,1,1, Mathf.PingPong (Time.time, 1));
			if(Input.GetKeyDown(KeyCode.Joystick1Button0))
			{
				amazonTV = false;
				SceneManager.LoadScene ("Menu");
			}
		}		
	}

	static void HandleNotificationOpened(OSNotificationOpenedResult result)
	{
	}
}
