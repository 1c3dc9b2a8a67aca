/*
 * Static wrappers that record gameplay, ad, store, social and settings events in Unity Analytics
 * through AnalyticsEvent, and most of them also send a category/action/label/value event through
 * the private GoogleLogEvent overloads. Screen visits, store opening, social sign-up, level start
 * and Twitter sharing go to Unity Analytics only. Nothing is buffered or cached, so each call
 * sends at once and calls can come in any order. The class derives from MonoBehaviour, but none of
 * its members use an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

public class AnalyticsHelper : MonoBehaviour
{	
	//ScreenVisit: Acessou alguma das telas que contenham os botões de social;
	//StoreOpened: Pulo de nivel
	//StoreItemClick: Compra do item do pulo de nivel
	//Offer e complete: o complete significa que o usuário assistiu o vídeo da Unity;
	//SignUp no google;
	//fase iniciada, falhou, terminada e quit;
	//Compartilhado no twitter;
	//clicou em follow twitter;
	//conquistou estrela;
	//pausou o jogo;
	//retomou o jogo;
	//ver mais jogos;
	//avaliar jogo.
	
	//Eventos do GoogleAnalytics
	private static void GoogleLogEvent(string categoria, string acao, string label, long value)
	{
		GoogleAnalytics.LogEvent(categoria, acao, label, value);
	}
	/// <summary>
	/// The shorter overloads chain into the four-argument one, so a call without a value sends 0,
	/// and a call without a label sends an empty label with 0.
	/// </summary>
	private static void GoogleLogEvent(string categoria, string acao, string label)
	{
		GoogleLogEvent(categoria, acao, label, 0);
	}
	private static void GoogleLogEvent(string categoria, string acao)
	{
		GoogleLogEvent(categoria, acao, string.Empty);
	}
	
	//Eventos do UnityAnalytics
	public static void VisitouTela(string nomeDaTela)
	{
		AnalyticsEvent.ScreenVisit(nomeDaTela);
	}
	
	public static void AbriuLoja()
	{
		AnalyticsEvent.StoreOpened(StoreType.Soft);
	}

	public static void ClicouEmItemDaLoja(string idDoitem)
	{
		AnalyticsEvent.StoreItemClick (StoreType.Soft, idDoitem);
		// The Unity event counts a click in a soft-currency store, and the Google event records it
		// under the action "Comprou"; both use the item id.
		GoogleLogEvent("Item da Loja", "Comprou", idDoitem);
	}

	public static void OferecerAnuncioParaVer(bool recompensado, AdvertisingNetwork rede, string local)
	{
		AnalyticsEvent.AdOffer(recompensado, rede, local);
		// The four ad methods share one pattern: the Unity event keeps the rewarded flag, the
		// network and the placement, while the Google event keeps only the network's ToString
		// name, under a different action for each stage.
		GoogleLogEvent("Video Ads", "Oferecido", rede.ToString());
	}
	
	public static void AnuncioFoiIniciado(bool recompensado, AdvertisingNetwork rede, string local)
	{
		AnalyticsEvent.AdStart(recompensado, rede, local);
		GoogleLogEvent("Video Ads", "Iniciado", rede.ToString());
	}

	public static void TerminouDeVerAnuncio(bool recompensado, AdvertisingNetwork rede, string local)
	{
		AnalyticsEvent.AdComplete(recompensado, rede, local);
		GoogleLogEvent("Video Ads", "Concluido", rede.ToString());
	}

	public static void CancelouAnuncio(bool recompensado, AdvertisingNetwork rede, string local)
	{
		AnalyticsEvent.AdSkip(recompensado, rede, local);
		GoogleLogEvent("Video Ads", "Cancelado", rede.ToString());
	}

	public static void ConectouAoSocial(AuthorizationNetwork rede)
	{
		AnalyticsEvent.UserSignup(rede);
	}

	public static void IniciouNivel(string nomeDoNivel)
	{
		AnalyticsEvent.LevelStart(nomeDoNivel);
	}

	public static void FalhouNivel(string nomeDoNivel)
	{
		AnalyticsEvent.LevelFail(nomeDoNivel);
		GoogleLogEvent("Partida", "Falhou", nomeDoNivel);
	}

	public static void TerminouNivel(string nomeDoNivel)
	{
		AnalyticsEvent.LevelComplete(nomeDoNivel);
		GoogleLogEvent("Partida", "Concluiu", nomeDoNivel);
	}

	public static void SaiuDoNivel(string nomeDoNivel)
	{
		AnalyticsEvent.LevelQuit(nomeDoNivel);
		GoogleLogEvent("Partida", "Saiu", nomeDoNivel);
	}

	public static void CompartilharNoTwitter()
	{
		AnalyticsEvent.SocialShare(ShareType.TextOnly, SocialNetwork.Twitter);
	}	

	public static void SeguirNoTwitter()
	{
		AnalyticsEvent.Custom("Seguir no Twitter");
		GoogleLogEvent("Menu Créditos", "Clicou", "Seguir no Twitter");
	}

	public static void ConquistouEstrela(string nomeNivel, int quantidade)
	{
		Dictionary<string, object> dct = new Dictionary<string, object>();
		dct.Add(LevelManager.GetNomeDoNivel(), quantidade);
		AnalyticsEvent.AchievementUnlocked("Estrelas", dct);
		// The star count goes in the Google value field, so quantidade 3 is sent as value 3 with
		// nomeNivel as the label.
		GoogleLogEvent("Estrelas", "Conquistou", nomeNivel, quantidade);
	}

	public static void PausouJogo()
	{
		AnalyticsEvent.Custom("Pausar Jogo");
		GoogleLogEvent("Pause Game", "Pausou");
	}

	public static void RetomouJogo()
	{
		AnalyticsEvent.Custom("Retomar Jogo");
		GoogleLogEvent("Pause Game", "Retomou");
	}

	public static void VerMaisJogos()
	{
		AnalyticsEvent.Custom("Ver Mais Jogos");
		GoogleLogEvent("Menu Principal", "Clicou", "Ver Mais Jogos");
	}

	public static void AvaliarJogo()
	{
		AnalyticsEvent.Custom("Avaliar Jogo");
		GoogleLogEvent("Menu Principal", "Clicou", "Avaliar Jogo");
	}

	public static void ToggleOpcaoEvent(string tela, string opcao, bool vl)
	{
		Dictionary<string, object> dct = new Dictionary<string, object>();
		dct.Add("Tela", tela);
		dct.Add("Opcao", opcao);
		dct.Add("Valor", vl);
		AnalyticsEvent.Custom("Alterar Opções", dct);
		// The screen name is folded into the Google category. For example, tela "Menu", opcao
		// "Som" and vl false give category "Alterar Opções (Menu)", action "Som" and label
		// "False".
		GoogleLogEvent("Alterar Opções ("+tela+")", opcao, vl.ToString());
	}

	public static void DesbloquearCenario(string nome, int custo)
	{
		Dictionary<string, object> dct = new Dictionary<string, object>();
		dct.Add("Cenario", nome);
		dct.Add("Custo Em Moedas", custo);
		AnalyticsEvent.Custom("Desbloquear Cenario", dct);
		// Google gets the fixed label "Custo" with the cost as the numeric value, while the Unity
		// event carries both name and cost in its dictionary.
		GoogleLogEvent("Desbloqueou Cenario", nome, "Custo", custo);
	}

	public static void DesbloqueouConquista(string id)
	{
		AnalyticsEvent.AchievementUnlocked(id);
		GoogleLogEvent("Achievements", "Desbloqueou", id);
	}
}
