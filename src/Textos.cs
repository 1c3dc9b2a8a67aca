/*
 * Supplies the game's UI strings through one shared object chosen by language. GetInstance builds
 * that object on first use. RenovarInstance replaces it with the Portuguese, Spanish or Japanese
 * subclass, or with this English base for any other language. It uses the player's saved language
 * when PlayerStatus.GetInstance is truthy and the device language otherwise. Subclass constructors
 * overwrite the public English fields, and the virtual methods add wording that depends on the
 * platform.
 */
using UnityEngine;

public class Textos {	
	/// <summary>
	/// Replaced as a whole on each renewal; a Textos reference held elsewhere keeps its old
	/// language until it is fetched again.
	/// </summary>
	private static Textos instance;
	
	/// <summary>
	/// English defaults; any field that a subclass constructor leaves unassigned shows this text.
	/// </summary>
	public string sim  = "Yes";
	public string nao  = "No";
	public string sair = "Quit";
	public string moedas   = "coins"; 
	
	public string msg01     = "Loading store...";
	public string msg02     = "Store unavailable right now.\nPlease, try again later.";
	public string vibrar    = "Vibrate";
	public string svBateria = "Save Battery";
	public string audio     = "Audio";
	public string versao    = "Version";
	public string idioma    = "Language";
	public string configuracoes = "Settings";
	
	public string jogoPausado = "Game Paused";
	public string ladoErrado  = "Wrong side";
	public string fimDoTempo  = "Time over";
	public string melhor      = "Best";
	public string msg03       = "No bonus available"; 
	public string resultados  = "Results";
	public string bonus       = "Bonus";
	public string msg04       = "Double coins ->";
	public string novoMelhor  = "New best"; 
	
	public string msgSocial = "Blocky Gate has Achievements and Leaderboards. Click on the big button bellow to login with Google Games and unlock those features.";
	public string conectandoSocial = "Connecting to Google Games. Please, wait.";
	public string conectado = "Connected";
	public string falhouConexao = "Connection failed";
	public string agoraNao = "Not now";
	
	public string sombras      = "Shadows";
	public string sincronizando = "synching data...";
	public string criadoPor = "Created by";
	public string musicaPor = "Music by";
	public string sonsPor   = "Sound by";
	public string sobre = "About";	
	
	public string resgatar = "Retrieve";
	public string msg05    = "Retrieving purchases. Please, wait.";
	
	public string msg06 = "Automatic ads removed";
	public string removerAds = "Remove Ads";
	
	public string msg07 = "Press any button to continue";
	public string maisJogos = "More games";
	
	public string obrigado = "Thank you!";
	public string msg08 = "A gift for you!";
	public string msg09 = "Follow us on Twitter ->"; 
	
	public string entendi = "Got it";
	public string claro = "Sure";
	public string msg10 = "Enjoying the game?";
	public string msg11 = "Would you like to rate the game now?";
	public string msg12 = "Please, if you can, visit our website and send us your feedback";
	public string depois = "Later";
	
	/// <summary>
	/// Only AMAZON gets the select-button wording; every other platform gets the start-button
	/// wording.
	/// </summary>
	public virtual string GetMsgBotaoStart() {
		string msg = "Press start button to continue";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg = "Press select button to continue";
		}
		return msg;
	}
	
	/// <summary>
	/// Returns the display name for a map key; matching is exact and case-sensitive, so "porto",
	/// null or any other key returns an empty string.
	/// </summary>
	public virtual string GetNomeMapa(string vl) {
		string nomeRetorno = string.Empty;
		switch(vl) {
			case "Porto":
				nomeRetorno = "Port";
			break;
			case "Militar":
				nomeRetorno = "Military Base";
			break;
			case "Shopping":
				nomeRetorno = "Mall";
			break;
		}
		return nomeRetorno;
	}
	
	/// <summary>
	/// The score is inserted via ToString, followed by a store hashtag chosen by platform; for
	/// example, 120 on SAMSUNG yields a message ending in "for free from #GalaxyApps".
	/// </summary>
	public virtual string GetMsgTwitter(int pontos) {
		string msg = "I've just scored "+pontos.ToString()+" points playing Blocky Gate developed by @VelraTro that I downloaded for free ";
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON) {
			msg += "from #AmazonAppstore";
		} else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG) {
			msg += "from #GalaxyApps";
		} else {
			msg += "from #GooglePlay";
		}
		return msg;
	}
	
	#region Controle geral de textos
	/// <summary>
	/// Builds only when null, so this method never picks up a language change by itself.
	/// </summary>
	public static Textos GetInstance() {
		if(instance == null){
            RenovarInstance();            
		}
		return instance;
	}
    
    public static void RenovarInstance() {
        var inst = PlayerStatus.GetInstance();
        
        SystemLanguage idiomaAParaUsar;
        // Relies on PlayerStatus converting to bool; when the result is false,
        // Application.systemLanguage is used instead.
        if(inst) {
            idiomaAParaUsar = inst.GetIdioma();
        } else {
            idiomaAParaUsar = Application.systemLanguage;
        }
        
        switch(idiomaAParaUsar) {
            case SystemLanguage.Portuguese:                
                 // Each case builds a new object, so runtime edits to the previous instance's
                 // fields are lost.
                 instance = new Textos_BR();
            break;
            case SystemLanguage.Spanish:
                 instance = new Textos_ES();
            break;
            case SystemLanguage.Japanese:
                 instance = new Textos_JP();
            break;
            // Any language other than Portuguese, Spanish and Japanese gets English.
            default:
                instance = new Textos();
            break;
        }
    }
	#endregion
}
