/*
 * Fills the settings menu labels from the current Textos set each time the menu is enabled. It
 * fills them again when the player picks another language. During gamepad use it hides the close
 * button and the Twitter label and button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextosMenuOpcoes : MonoBehaviour {
	public string codigoVersao;
	
	public Text cabecalho;	
	public Text idioma;
	public Text bateria;
	public Text som;
	public Text vibrar;
	
	public Text versao;
	public Text idiomaEscolhido;
	
	public Text lbSocial;
	public Text lbSombras;
	
	public Text lbCriadoPor;
	public Text lbMusicBy;
	public Text lbSoundsBy;
	public Text lbSobre;
	
	public Text lbBtRemoverAds;
    
    public Button btFechar;
    
    public Text lbSeguirNoTwitter;
    public Button btSeguirNoTwitter;
	
	private Textos textos;
	
	private void OnEnable() {
		// Fixed label that is not localized.
		lbSocial.text = "Google Games";
        
        // This component only deactivates these objects and never reactivates them on later
        // enables.
        if(GameInfo.UsandoGamepad()) {        
            this.btFechar.gameObject.SetActive(false);
            this.lbSeguirNoTwitter.gameObject.SetActive(false);
            this.btSeguirNoTwitter.gameObject.SetActive(false);
        }
		
		CarregarTextos();
	}
	
	/// <summary>
	/// The instance must be renewed before CarregarTextos reads it, or the labels keep the old
	/// language; i is shown exactly as passed.
	/// </summary>
	public void AlterouIdioma(string i) {
		idiomaEscolhido.text = i;
        Textos.RenovarInstance();
		CarregarTextos(); 
	}
	
	public void CarregarTextos() {
		textos = Textos.GetInstance();
		
		cabecalho.text = textos.configuracoes;	
		idioma.text    = textos.idioma;
		bateria.text   = textos.svBateria;
		som.text       = textos.audio;
		vibrar.text    = textos.vibrar;
		
		// The version label is not localized; for example, codigoVersao "1.2" gives "Blocky Gate -
		// v1.2".
		versao.text    = "Blocky Gate - v"+this.codigoVersao;
		
		lbSombras.text = textos.sombras;
		
		lbCriadoPor.text = textos.criadoPor;
		lbMusicBy.text   = textos.musicaPor;
		lbSoundsBy.text  = textos.sonsPor;
		lbSobre.text     = textos.sobre;
		
		lbBtRemoverAds.text = textos.removerAds;
        
        lbSeguirNoTwitter.text = textos.msg09;
	}
}
