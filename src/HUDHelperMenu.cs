/*
 * Main-menu HUD built on the base HUD. Awake stores a static instance. Start hides the arrow
 * buttons in gamepad mode and the more-games button on some Android stores. Level selection sets
 * stars, arrow interactivity and a background texture per index. The options panel mirrors
 * settings into toggles, reading the Social flag from PlayerPrefs, and the daily-gift window
 * offers a doubled gift through an ad. Connecting to the social service shows a panel that polls
 * authentication, then sync, and raises AguardouSocial when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// Controla os elementos da HUD no menu principal
public class HUDHelperMenu : HUDHelper {
   public Button selecionarNivel;
   public Button desbloquear;
   public Text textoBtDesbloquear;
   public Text recordeNivel;
   public GameObject grupoSelecao;
   public Button abrirLoja;
   public Image[] estrelasIcos;
   public Sprite estrelaSprt, estrelaVaziaSprt;
   public Button btEsquerda;
   public Button btDireita;
   public GameObject menuOpcoes;
   public Toggle checkboxSom;
   public Toggle checkboxVibrar;
   public Toggle checkboxModoEconomico;
   //Interface para presente diário
   public Button botaoPresente;
   public GameObject janelaPresente;
   public Text quantidadePresente;
   public Button botaoDobrarPresente;
   public Text cabecalhoPresente, msgDobrarPresente, lbBotaoFecharPresente, msgBonus;
   //UI da Social
   public Renderer fundo;
   public Texture2D[] fundosSelecao;
   public Button btAvaliarJogo;
   public GameObject msgSocialPanel;
   public Text lbTituloPlatSocial, msgSocial;
   public Toggle checkboxSocial;
   public GameObject conectandoSocialPanel;
   public Text msgConectandoSocial;
   public Toggle checkboxSombras;
   public Button btSobre;
   public GameObject telaSobre;
   public Button btRemoverAds;
   public Button btMaisJogos;
   public Button btEsqIdioma;
   public Button btFecharPresente;
   public Text lbBtMaisJogos;
   public Button btLojaVerde;
   public Text lbNomeMapa;
   public GameObject avaliarPanel;

   private bool telaSobreAberta;

   private static HUDHelperMenu instance;

   public delegate void AoAguardarSocial ();
   /// <summary>
   /// Raised only after authentication succeeds, whether sync finished or timed out. It is invoked
   /// without a null check, so a subscriber must be attached by then.
   /// </summary>
   public event AoAguardarSocial AguardouSocial;

   void Awake () {
      instance = this;
   }

   protected override void Start () {
      base.Start ();

      if (GameInfo.UsandoGamepad ()) {
         //navegação pelo teclado será feita automaticamente
         btEsquerda.gameObject.SetActive (false);
         btDireita.gameObject.SetActive (false);
      }

      if (GameInfo.GetPlataformaAndroid () == PlataformaAndroid.SAMSUNG || GameInfo.GetPlataformaAndroid () == PlataformaAndroid.AMAZON) {
         btMaisJogos.gameObject.SetActive (false);
      } else {
         lbBtMaisJogos.text = Textos.GetInstance ().maisJogos;
      }
   }

   void Update () {
      if (btLojaVerde.gameObject.activeInHierarchy) {
         // PingPong over 0..16 minus 8 swings between -8 and +8 degrees at 25 degrees per second,
         // a full back-and-forth every 1.28 s.
         float rotacao = Mathf.PingPong (Time.time * 25, 16) - 8;
         btLojaVerde.transform.localEulerAngles = new Vector3 (0, 0, rotacao);
      }
   }

   public static HUDHelperMenu GetInstance () {
      return instance;
   }

   public void OcultarBotaoAvaliarJogo () {
      if (btAvaliarJogo) {
         btAvaliarJogo.gameObject.SetActive (false);
      }
   }

   public void MostrarBotaoAvaliarJogo () {
      if (btAvaliarJogo) {
         btAvaliarJogo.gameObject.SetActive (true);
      }
   }

   #region SELEÇÃO DE FASE

   public void AtivarLayoutSelecao () {
      if (grupoSelecao) {
         grupoSelecao.SetActive (true);
      }
      // The label is reset from the current Textos each time selection is shown.
      lbBtMaisJogos.text = Textos.GetInstance ().maisJogos;
   }

   public void DesativarLayoutSelecao () {
      if (grupoSelecao) {
         grupoSelecao.SetActive (false);
      }
   }

   public void FecharFade () {
      StartCoroutine (FechamentoFade ());
   }

   //Atualiza as estrelas na tela de seleção de nível
   public void AtualizarEstrelas (int _estrelas) {
      int i = 0;
      foreach (Image ico in estrelasIcos) {
         if (_estrelas < 0) {
            //Estrelas são ocultadas quando a fase está selada
            ico.gameObject.SetActive (false);
         } else {
            ico.gameObject.SetActive (true);
         }
         //nesta condicao de estrelas conquistadas
         if (i < _estrelas) {
            ico.sprite = estrelaSprt;
         } else {
            ico.sprite = estrelaVaziaSprt;
         }
         i++;
      }
   }

   //Atualizar a usabilidade dos botões esquerda e direita com base no local de seleção atual
   public void AtualizarUI (int i, int max, bool temAvaliar) {
      if (i == 0) {
         btEsquerda.interactable = false;
      } else if (!btEsquerda.interactable) {
         btEsquerda.interactable = true;
      }

      if (i == max) {
         btDireita.interactable = false;
      } else if (!btDireita.interactable) {
         btDireita.interactable = true;
      }

      //atualiza background sobre o menu
      if (!temAvaliar || i < max) {
         fundo.material.mainTexture = fundosSelecao [i];
      }
   }
   #endregion

   #region MENU OPÇÕES E SOCIAL

   public void AbrirMenuOpcoes () {
      menuOpcoes.SetActive (true);
      // The remove-ads button is hidden once ads are removed and shown otherwise.
      if (AnunciosHelper.RemoveuAds ()) {
         btRemoverAds.gameObject.SetActive (false);
      } else {
         btRemoverAds.gameObject.SetActive (true);
      }

      //Plataformas diferentes de Google e Samsung não tem suporte ao Play Games Services e não
      //aparecerá a opção para conectar ao Google Games
      if (GameInfo.GetPlataformaAndroid () != PlataformaAndroid.GOOGLE_PLAY &&
         GameInfo.GetPlataformaAndroid () != PlataformaAndroid.SAMSUNG) {
         checkboxSocial.gameObject.SetActive (false);
      }
   }

   public void FecharMenuOpcoes () {
      menuOpcoes.SetActive (false);
   }

   public void AtualizarUIdeOpcoes (bool som, bool vibrar, bool modoEconomico, SystemLanguage idioma) {
      checkboxSom.isOn = som;
      checkboxVibrar.isOn = vibrar;
      checkboxModoEconomico.isOn = modoEconomico;
      // Shadows come from SombrasHelper rather than from a parameter.
      checkboxSombras.isOn = SombrasHelper.GetSombrasOn ();

      bool isSocial = false;
      // Social counts as on only when the key exists and equals 1; a missing key or any other
      // value shows it off.
      if (PlayerPrefs.HasKey ("Social") && PlayerPrefs.GetInt ("Social") == 1) {
         isSocial = true;
      }
      checkboxSocial.isOn = isSocial;
   }

   #endregion

   #region PRESENTE

   public void MostrarBotaoPresente () {
      botaoPresente.gameObject.SetActive (true);
      botaoPresente.interactable = true;
      StartCoroutine (AnimarBotaoPresente ());
   }

   public void AbrirJanelaDePresente (int quantidade, bool temAnuncios) {
      Textos _textos = Textos.GetInstance ();
      cabecalhoPresente.text = _textos.msg08;
      msgDobrarPresente.text = _textos.msg04;
      lbBotaoFecharPresente.text = _textos.obrigado;
      quantidadePresente.text = quantidade.ToString ();
      janelaPresente.gameObject.SetActive (true);


      // Without ads the double button and its message are hidden; with ads they are shown and the
      // offer is logged to analytics.
      if (!temAnuncios) {
         botaoDobrarPresente.gameObject.SetActive (false);
         msgDobrarPresente.gameObject.SetActive (false);

      } else {
         botaoDobrarPresente.gameObject.SetActive (true);
         msgDobrarPresente.gameObject.SetActive (true);
         AnalyticsHelper.OferecerAnuncioParaVer (true, AdvertisingNetwork.UnityAds, "Presente");
      }
   }

   public void DobrouPresente (int qtd) {
      botaoDobrarPresente.gameObject.SetActive (false);
      msgDobrarPresente.gameObject.SetActive (false);
      // qtd is shown as the bonus in yellow, after the localized bonus label.
      msgBonus.text = Textos.GetInstance ().bonus + " +" + qtd;
      msgBonus.color = Color.yellow;
      msgBonus.gameObject.SetActive (true);
   }

   public void FecharJanelaDePresente () {
      janelaPresente.gameObject.SetActive (false);
   }

   public void OcultarBotaoPresente () {
      botaoPresente.interactable = false;
      botaoPresente.gameObject.SetActive (false);
   }

   IEnumerator AnimarBotaoPresente () {
      float escala = 1;
      // The wobble stops once the button is inactive, for example after OcultarBotaoPresente, and
      // MostrarBotaoPresente restarts it. The first frame uses 1 degree, then PingPong swings from
      // -25 to +25 at 100 degrees per second.
      while (botaoPresente.gameObject.activeInHierarchy) {
         botaoPresente.transform.localEulerAngles = new Vector3 (0, 0, escala);
         escala = Mathf.PingPong (Time.time * 100, 50) - 25;
         yield return new WaitForEndOfFrame ();
      }
   }
   #endregion

   #region SOCIAL

   public void AtivarPopupSocial () {
      lbTituloPlatSocial.text = "Google Games";
      msgSocial.text = Textos.GetInstance ().msgSocial;
      msgSocialPanel.SetActive (true);
   }

   public void DesativarPopupSocial () {
      msgSocialPanel.SetActive (false);
   }

   public void MostrarPanelConectandoSocial () {
      msgConectandoSocial.text = Textos.GetInstance ().conectandoSocial;
      conectandoSocialPanel.gameObject.SetActive (true);
      StartCoroutine (VerificarSeConectouAoSocial ());
   }

   IEnumerator VerificarSeConectouAoSocial () {
      int tentativas = 0;
      bool falhou = false;
      // Checked once per second; after 20 failed checks, about 20 s, it gives up. If already
      // authenticated, there is no wait.
      while (!Social.localUser.authenticated) {
         if (tentativas >= 20) {
            //falhou ao conectar
            falhou = true;
            break;
         }
         yield return new WaitForSeconds (1);
         tentativas++;
      }

      // On failure the message shows for a second, the panel closes, and AguardouSocial is not
      // raised.
      if (falhou) {
         //conexão com o google falhou
         msgConectandoSocial.text = Textos.GetInstance ().falhouConexao;
         yield return new WaitForSeconds (1);
         conectandoSocialPanel.gameObject.SetActive (false);
      } else {
         msgConectandoSocial.text = Textos.GetInstance ().conectado;
         yield return new WaitForSeconds (1);
         msgConectandoSocial.text = Textos.GetInstance ().sincronizando;
         tentativas = 0;
         // Sync is polled for up to 15 s. A timeout sets falhou, but the code continues exactly as
         // if sync had finished.
         while (SocialHelper.Sincronizando ()) {
            if (tentativas >= 15) {
               //Sincronização falhou
               falhou = true;
               break;
            }
            yield return new WaitForSeconds (1);
            tentativas++;
         }

         //falhou ou sincronizou e continua o código original
         conectandoSocialPanel.gameObject.SetActive (false);
         AguardouSocial ();
      }
   }
   #endregion

   #region TELA SOBRE
   public void AbrirTelaSobre () {
      // This flag is what GetTelaSobreAberta reports to other code.
      telaSobreAberta = true;
      btSobre.gameObject.SetActive (false);
      telaSobre.SetActive (true);
   }

   public void FecharTelaSobre () {
      telaSobre.SetActive (false);
      btSobre.gameObject.SetActive (true);
      telaSobreAberta = false;
   }

   public bool GetTelaSobreAberta () {
      return telaSobreAberta;
   }
   #endregion
}
