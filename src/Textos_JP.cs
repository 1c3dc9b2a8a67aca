/*
 * Japanese text set. The constructor assigns only a subset of the inherited fields, so every field
 * not set here keeps its English default from Textos. The three methods are overridden as well.
 */
using UnityEngine;

public class Textos_JP : Textos {
	
	/// <summary>
	/// Runs after the base field initializers; for example, msg07 is not assigned here, so it stays
	/// "Press any button to continue".
	/// </summary>
	public Textos_JP() {
		this.sim = "はい";
		this.nao = "いいえ";
	
		this.svBateria = "エコノミーモード";
		this.audio     = "オーディオ";
		this.idioma    = "言語";
		this.configuracoes = "設定";
		
		this.jogoPausado = "ポーズ";
		this.melhor      = "ベスト";
		
		this.conectado = "接続";
		
		this.resgatar = "購入データを引き継ぐ";
		this.msg05    = "購入品を探しています";
		
		this.removerAds = "広告を外す";
		
		this.maisJogos = "More Games";
		
		this.obrigado = "あざっす!";
	}
	
	public override string GetMsgBotaoStart() {
		string msg = "Pressione o botão start";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg = "Pressione o botão select";
		}
		return msg;
	}
	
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
