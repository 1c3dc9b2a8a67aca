/*
 * Brazilian Portuguese text set. The constructor overwrites every field inherited from Textos. The
 * overrides return Portuguese prompts, map names and share text, using the same platform branching
 * as the base class.
 */
using UnityEngine;

public class Textos_BR : Textos {
	
	/// <summary>
	/// Textos field initializers run before this body, so each assignment replaces an English
	/// default. A field later added to Textos but not assigned here would appear in English.
	/// </summary>
	public Textos_BR() {
		this.sim = "Sim";
		this.nao = "Não";
		this.sair = "Sair";
		this.moedas   = "Moedas";
	
		this.msg01     = "Carregando loja...";
		// The embedded \n makes this message render on two lines.
		this.msg02     = "Loja indisponível no momento.\nPor favor, tente mais tarde.";
		this.vibrar = "Vibrar";
		this.svBateria = "Poupar Bateria";
		this.audio     = "Áudio";
		this.versao    = "Versão";
		this.idioma    = "Idioma";
		this.configuracoes = "Configurações";
		
		this.jogoPausado = "Jogo em pausa";
		this.ladoErrado  = "Lado errado";
		this.fimDoTempo  = "Acabou o tempo";
		this.melhor      = "Melhor";
		this.msg03       = "Sem bônus no momento";
		this.resultados  = "Resultados";
		this.bonus       = "Bônus";
		this.msg04       = "Dobrar moedas ->";
		this.novoMelhor  = "Novo melhor"; 
		
		this.msgSocial = "Blocky Gate tem Conquistas e Placares. Clique no botão grande abaixo para se conectar ao Google Games e desbloquear essas funções.";
		this.conectandoSocial = "Conectando ao Google Games. Por favor, aguarde.";
		this.conectado = "Conectado";
		this.falhouConexao = "A conexão falhou";
		this.agoraNao = "Agora não";
		
        this.sombras      = "Sombras";
		this.sincronizando = "sincronizando dados...";
		this.criadoPor = "Criado por";
		this.musicaPor = "Música";
		this.sonsPor   = "Efeitos sonoros";
		this.sobre     = "Sobre";	
	
		this.resgatar = "Resgatar";
		this.msg05    = "Resgatando compras. Por favor, aguarde.";
		
		this.msg06 = "Anúncios automáticos removidos";
		this.removerAds = "Remover anúncios";
		
		this.msg07 = "Pressione um botão para continuar";
		this.maisJogos = "Mais jogos";
		
		this.obrigado = "Obrigado!";
		this.msg08 = "Um presente!";
		this.msg09 = "Siga-nos no Twitter ->";
		
		this.entendi = "Certo";
		this.claro = "Claro";
		this.msg10 = "Curtindo o jogo?";
		this.msg11 = "Gostaria de avaliar o Blocky Gate agora?";
		this.msg12 = "Por favor, quando puder, entre em nosso site e envie seu feedback";
		this.depois = "Depois";
	}
	
	/// <summary>
	/// Same AMAZON branch as the base: select wording there, start wording on every other platform.
	/// </summary>
	public override string GetMsgBotaoStart() {
		string msg = "Pressione o botão start";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg = "Pressione o botão select";
		}
		return msg;
	}
	
	/// <summary>
	/// Same keys as the base; "Porto" maps to itself, and an unknown key returns an empty string.
	/// </summary>
	public override string GetNomeMapa(string vl) {
		string nomeRetorno = string.Empty;
		switch(vl) {
			case "Porto":
				nomeRetorno = "Porto";
			break;
			case "Militar":
				nomeRetorno = "Base Militar";
			break;
			case "Shopping":
				nomeRetorno = "Shopping Center";
			break;
		}
		return nomeRetorno;
	}
	
	/// <summary>
	/// The preposition follows each store name; for example, 50 on GOOGLE_PLAY yields a message
	/// ending in "baixei de graça do #GooglePlay".
	/// </summary>
	public override string GetMsgTwitter(int pontos) {
		string msg = "Eu acabei de fazer "+pontos.ToString()+" pontos jogando Blocky Gate, criado pela @VelraTro, que baixei de graça ";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg += "da #AmazonAppStore";
		} else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG) {
			msg += "da #GalaxyApps";
		} else {
			msg += "do #GooglePlay";
		}
		return msg;
	}
}
