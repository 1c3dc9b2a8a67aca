/*
 * A lazily built single instance holds the three level leaderboards, each tying a level name to
 * its platform leaderboard code. Scores go out by level name through Social.ReportScore, and
 * loaded scores come back by platform code into PlayerInfo. Every lookup stops at the first
 * matching entry.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlacaresManager  {
		
	private static PlacaresManager instance = null;
	
	private Placar[] listaPlacares;

	private PlacaresManager ()
	{
		listaPlacares = new Placar[3];

		Placar placar = new Placar();
		placar.codigo = "P01";
		placar.nomeNivel = "Porto";
		placar.codigoGameCenter = "blocky_gate.porto_highscore";
		placar.codigoGoogleGames = "GOOGLE_PLAY_LEADERBOARD_ID_PORTO";
		listaPlacares[0] = placar;
		placar = new Placar();
		placar.codigo = "P02";
		placar.nomeNivel = "Militar";
		placar.codigoGameCenter = "blocky_gate.militar_highscore";
		placar.codigoGoogleGames = "GOOGLE_PLAY_LEADERBOARD_ID_MILITAR";
		listaPlacares[1] = placar;
		placar = new Placar();
		placar.codigo = "P03";
		placar.nomeNivel = "Shopping";
		placar.codigoGameCenter = "blocky_gate.shopping_highscore";
		placar.codigoGoogleGames = "GOOGLE_PLAY_LEADERBOARD_ID_SHOPPING";
		listaPlacares[2] = placar;
	}
	
	public static PlacaresManager GetInstance ()
	{
		if (instance == null) {
			instance = new PlacaresManager ();
		}
		return instance;
	}
	
	public Placar[] GetPlacares ()
	{
		return listaPlacares;
	}

	public void AtualizarPlacar(string nomeNivel, int pontos)
	{
		// A score is dropped without a message when the local user is not signed in, and also when
		// no entry has the given level name.
		if(Social.localUser.authenticated)
		{
			foreach(Placar cdl in listaPlacares)
			{
				if(cdl.nomeNivel.Equals(nomeNivel))
				{
					string platCode = cdl.GetCodigoDaPlataformaSocial();
					Social.ReportScore(pontos, platCode, (bool success) =>
					{
						Debug.Log(success ? "Reported score successfully" : "Failed to report score");
					});
					break;
				}
			}
		}
	}

	public static string GetCodDaPlataforma(string nomeNivel)
	{
		// An unknown level name returns the empty string, not null.
		string cod = string.Empty;
		foreach(Placar cdl in GetInstance().listaPlacares)
		{
			if(cdl.nomeNivel.Equals(nomeNivel))
			{
				cod = cdl.GetCodigoDaPlataformaSocial();
				break;
			}
		}
		return cod;
	}
	
	public void SincronizarPlacar(string codigoSocial, long pontos)
	{
		foreach(Placar cdl in listaPlacares)
		{
			if(cdl.GetCodigoDaPlataformaSocial().Equals(codigoSocial))
			{
				PlayerInfo pl = PlayerInfo.GetInstance();
				// The long score is cast to int, which under C#'s default unchecked context keeps
				// only its low 32 bits.
				pl.AtualizarPlacaresDoNivel(cdl.nomeNivel, (int)pontos);
				break;
			}
		}
	}
}
