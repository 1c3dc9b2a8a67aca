/*
 * Signs the player into the social platform and, after a successful sign-in, copies the player's
 * leaderboard scores and completed achievements into local game state. Control runs through Logar,
 * ProcessAuthentication, ProcessLoadedAchievements and CarregarPlacares, then reaches
 * SincronizaAchievements once every leaderboard callback has returned. The static conectando and
 * sincronizando flags expose these phases: conectando clears when authentication answers, and
 * sincronizando clears when the last sync step ends.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialHelper {
	
	private static SocialHelper instance = null;
	private static bool conectando = false;
	private static bool sincronizando = false;
	public SocialHelper ()
	{
	}
	
	public static bool Conectando()
	{
		return conectando;
	}
	
	public static bool Sincronizando()
	{
		return sincronizando;
	}
	
	
	public static SocialHelper GetInstance()
	{
		if(instance == null)
		{
			instance = new SocialHelper();
		}
		return instance;
	}
	
	
	public static void Logar()
	{
		conectando = true;
		// Google Play Games is activated as the backend only for the Google Play and Samsung
		// builds; other builds authenticate through the Social platform already active.
		if((GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY) || GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG)
		{
			PlayGamesPlatform.Activate();
		}
		Social.localUser.Authenticate(GetInstance().ProcessAuthentication);
	}
	
	public static void Deslogar()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
	}
	
	void ProcessAuthentication (bool success)
	{
		if (success)
		{	
			sincronizando = true;
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
		conectando = false;
	}

	void CarregarPlacares(IAchievement[] achievements)
	{
		Placar[] placares = PlacaresManager.GetInstance ().GetPlacares ();
		if (placares != null) {
			// The shared counter lets the last callback to return start the achievement sync,
			// whatever the order or success of the others. With three leaderboards it counts 3, 2,
			// 1, 0.
			int placaresASincronizar = placares.Length;
			foreach(Placar cdl in placares)
			{
				ILeaderboard lb = Social.CreateLeaderboard();
				lb.id = cdl.GetCodigoDaPlataformaSocial();
				lb.timeScope = TimeScope.AllTime;
				lb.SetUserFilter(new string[] { Social.localUser.id });
				
				lb.LoadScores((success)=>{
					placaresASincronizar--;
					if(success)
					{
						// Only positive scores are copied, so a zero score on the leaderboard
						// leaves the local score untouched.
						if(lb.localUserScore.value > 0)
						{
							PlacaresManager.GetInstance().SincronizarPlacar(lb.id, lb.localUserScore.value);
						}
					}
					if(placaresASincronizar == 0)
					{
						SincronizaAchievements(achievements);
					}
				});
			}
		} else {
			sincronizando = false;
		}
	}

	void SincronizaAchievements(IAchievement[] achievements)
	{
		if (achievements.Length != 0) {
			foreach(IAchievement ia in achievements)
			{
				if(ia.completed)
				{
					ConquistasManager.GetInstance().SincronizarConquistas(ia.id);
				}
			}
		}
		sincronizando = false;
	}
	
	void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		CarregarPlacares (achievements);		
	}

	public static void MostrarPlacarEspecifico(string codigoPlacar)
	{
		if (Social.localUser.authenticated) 
		{
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(codigoPlacar);
		}
	}
}
