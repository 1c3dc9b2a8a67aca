/*
 * Spanish text set. The constructor overwrites every field inherited from Textos, and the
 * overrides supply Spanish map names and share text, using the same platform branching as the base
 * class.
 */
using UnityEngine;

public class Textos_ES : Textos {
	/// <summary>
	/// Runs after the base field initializers, so each assignment here replaces the English
	/// default; an unassigned field would stay in English.
	/// </summary>
	public Textos_ES() {
		this.sim = "Si";
		this.nao = "No";
		this.sair = "Salir";
		this.moedas   = "Monedas"; 
		
		this.msg01     = "Cargando tienda";
		// The embedded \n splits this message over two lines.
		this.msg02     = "Tienda indisponible ahora\nPor favor, intente más tarde.";
		this.vibrar = "Vibrar";
		this.svBateria = "Ahorrar batería";
		this.audio     = "Audio";
		this.versao    = "Versión";
		this.idioma    = "Idioma";
		this.configuracoes = "Configuraciones";
		
		this.jogoPausado = "Juego en pausa";
		this.ladoErrado  = "Lado incorrecto";
		this.fimDoTempo  = "Acabó el tiempo";
		this.melhor      = "Mejor";
		this.msg03       = "Extra no disponible";
		this.resultados  = "Resultados";
		this.bonus       = "Extra";
		this.msg04       = "Doblar monedas ->";
		this.novoMelhor  = "Nuevo mejor"; 
		
		this.msgSocial = "Blocky Gate tiene Conquistas y Placas. Clic en el botón grande siguiente para conectarse a lo Google Games y desbloquear estas funciones.";
		this.conectandoSocial = "Conectando a lo Google Games. Por favor, espere.";
		this.conectado = "Conectado";
		this.falhouConexao = "Conexión falló";
		this.agoraNao = "Ahora no";
		
		this.sombras      = "Sombras";
		this.sincronizando = "Sincronización de datos...";
		this.criadoPor = "Criado por";
		this.musicaPor = "Música";
		this.sonsPor  = "Efectos sonoros";
		this.sobre = "Créditos";		
	
		this.resgatar = "Rescate";
		this.msg05    = "Rescatando compras. Por favor, espere.";
		
		this.msg06 = "Anuncios automáticos eliminados.";
		this.removerAds = "Retirar anuncios";
		
		this.msg07 = "Presione un botón para continuar";
		this.maisJogos = "Más juegos";
		
		this.obrigado = "Gracias!";
		this.msg08 = "Un regalo!";
		this.msg09 = "Síguenos en Twitter ->";
		
		this.entendi = "Entendí";
		this.claro = "Claro";
		this.msg10 = "¿Aprovechando el juego?";
		this.msg11 = "¿Quieres evaluar el juego ahora?";
		this.msg12 = "Por favor, cuando puedas, entra en nuestro sitio y envía tu feedback";
		this.depois = "Más tarde";
	}
	
	public override string GetMsgBotaoStart() {
		string msg = string.Empty;
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg = string.Empty;
		}
		return msg;
	}
	
	/// <summary>
	/// "Porto" is kept as is and the other two keys get Spanish names; any other key returns an
	/// empty string.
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
				nomeRetorno = "Centro Comercial";
			break;
		}
		return nomeRetorno;
	}
	
	/// <summary>
	/// For example, 300 on AMAZON yields a message ending in "gratuitamente de la #AmazonAppStore";
	/// GOOGLE_PLAY and any other value get "del #GooglePlay".
	/// </summary>
	public override string GetMsgTwitter(int pontos) {
		string msg = "Acabo de hacer "+pontos.ToString()+" puntos jugando Blocky Gate, creado por @VelraTro, que descargué gratuitamente ";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg += "de la #AmazonAppStore";
		} else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG) {
			msg += "de la #GalaxyApps";
		} else {
			msg += "del #GooglePlay";
		}
		return msg;
	}
}
