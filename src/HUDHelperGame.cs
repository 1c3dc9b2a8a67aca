/*
 * In-game HUD built on the base HUD. Awake stores a static instance and fills localized labels
 * from Textos, and other scripts reach the HUD through GetInstance. During play it updates hits,
 * best score, the reaction-time bar, the pause panel and a frozen copy of the bar. At game over,
 * PreencheTelaFinal fills the results screen and decides whether the double-coins video offer
 * stays visible. It then shows the end group and animates the stars. Sound and vibration flags are
 * mirrored into on/off icons, and in gamepad mode it swaps hint sprites and moves the EventSystem
 * selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class HUDHelperGame : HUDHelper {
   public Text acertos;
   public Text recorde;
   public Image barraDeTempo;
   public Image barraDeTempoCongelada;
   public Button jogarDeNovo, menu;
   public GameObject grupoGameOver;
   public GameObject grupoControles;
   public GameObject grupoJogoEmPausa;
   public Button btEsquerda, btDireita;
   public Button btPause;
   public Image lbPause, lbRetomar;
   public Canvas canvas;
   public Button menuDoEmPausa;

   //Botões de opção de som e vibração visíveis na pausa
   public Button toggleVibrate;
   public Image lbVibrateOn, lbVibrateOff;
   public Button toggleAudio;
   public Image lbAudioOn, lbAudioOff;

   public GameObject painelHUD;

   //Estrelas na Tela Final
   public Image[] estrelasIco;
   public Text textoResultados;
   public Text textoSemBonus;

   //Fade do Início da Fase
   public Image maoEsquerda;
   public Image maoDireita;

   //Pausa
   public Text textoPausa;

   //Tela Final
   public Button btPlacares;
   public Image lbPlacares;
   public Sprite lbPlacaresGoogle;
   public Button btConquistas;
   public Image lbConquistas;
   public Sprite lbConquistasGoogle;
   public Button btAssistirVideo;
   public Text pontosFinal, recordeFinal, moedasFinal;
   public Text lbDobrarMoedas;
   public Text moedasBonus;
   public Button btTwitter;
   public Sprite lbSeta;

   private Textos textos;
   /// <summary>
   /// Assigned in Awake, so GetInstance returns null before this HUD awakes, and a later HUD
   /// replaces it.
   /// </summary>
   private static HUDHelperGame instance;

   /// <summary>
   /// Both start true, and the icons only reflect saved settings once AtualizaBotoesOpcoes is
   /// called.
   /// </summary>
   private bool somOn = true;
   private bool vibrateOn = true;

   public static HUDHelperGame GetInstance () {
      return instance;
   }

   void Awake () {
      instance = this;
      // Labels are filled here and textos is used by later methods, so Textos.GetInstance must
      // return an instance by this Awake.
      textos = Textos.GetInstance ();
      lbDobrarMoedas.text = textos.msg04;
      textoPausa.text = textos.jogoPausado;
      textoSemBonus.text = textos.msg03;
   }

   protected override void Start () {
      // Base Start runs first so the scaler and opening wipe are set up before the gamepad
      // adjustments.
      base.Start ();
      if (GameInfo.UsandoGamepad ()) {
         maoDireita.sprite = lbSeta;
         // Only the height changes, to 205; the left hand then copies the right hand's resulting
         // size so both arrows match.
         maoDireita.rectTransform.sizeDelta = new Vector2 (maoDireita.rectTransform.sizeDelta.x, 205);
         maoEsquerda.sprite = lbSeta;
         maoEsquerda.rectTransform.sizeDelta = maoDireita.rectTransform.sizeDelta;
      }
   }

   /// <summary>
   /// The hand hints are destroyed, not hidden, so later access to these fields finds destroyed
   /// objects.
   /// </summary>
   public void RemoverInstrucoes () {
      Destroy (maoEsquerda.gameObject);
      Destroy (maoDireita.gameObject);
   }

   //Esta função é chamada após a cena de introdução da fase
   public void PartidaIniciada () {
      if (!GameInfo.UsandoGamepad ()) {
         //Exibe o botão de pause se não estiver usando Gamepad
         btPause.gameObject.SetActive (true);
      }
   }

   public void AtualizarAcertos (string texto) {
      if (acertos) {
         acertos.text = texto;
      }
   }

   public void AtualizarRecorde (string texto) {
      if (recorde) {
         // The value is shown after the localized best-score label; PreencheTelaFinal later copies
         // this whole text to recordeFinal.
         recorde.text = textos.melhor + ": " + texto;
      }
   }

   /// <summary>
   /// It checks recorde but colors recordeFinal. Because PreencheTelaFinal copies recorde.text,
   /// calling this first makes the end screen show the new-record message in yellow.
   /// </summary>
   public void TemNovoRecorde () {
      if (recorde) {
         recordeFinal.color = Color.yellow;
         recorde.text = textos.novoMelhor + "!!!";
      }
   }

   //Atualiza barra de tempo para reações
   public void AtualizarTempoDeReacao (float vl) {
      if (barraDeTempo) {
         barraDeTempo.fillAmount = vl;
      }
   }

   //Botões da Tela Final do Jogo
   public Button GetBotaoJogarDeNovo () {
      return jogarDeNovo;
   }

   public Button GetBotaoMenu () {
      return menu;
   }

   public Button GetBotaoAssistirVideo () {
      return btAssistirVideo;
   }

   public void AtivarCanvas () {
      canvas.enabled = true;
   }

   public void DesativarCanvas () {
      canvas.enabled = false;
   }

   public void DesativaHUD () {
      if (painelHUD) {
         painelHUD.SetActive (false);
      }
   }

   public void PreencheTelaFinal (int pts, int mc, int estrelas, MotivoGameOver causaGameOver) {
      pontosFinal.text = pts.ToString ();
      moedasFinal.text = mc.ToString ();
      // Copies the text itself, so the end screen shows whatever AtualizarRecorde or
      // TemNovoRecorde last wrote.
      recordeFinal.text = recorde.text;

      switch (causaGameOver) {
      case MotivoGameOver.FIM_DO_TEMPO:
         textoResultados.text = textos.fimDoTempo;
         break;
      case MotivoGameOver.LADO_ERRADO:
         textoResultados.text = textos.ladoErrado;
         break;
      default:
         textoResultados.text = textos.resultados;
         break;
      }

      AtivarTelaFinal ();

      // The double-coins offer needs at least 15 coins and an available rewarded ad. For example,
      // 14 coins hides it even with an ad, while 20 coins with an ad logs the offer and leaves the
      // button visible.
      if (mc < 15 || !AnunciosHelper.GetInstance ().TemRewardedAd ()) {
         OcultarDobrarMoedas ();
      } else if (mc >= 15 && AnunciosHelper.GetInstance ().TemRewardedAd ()) {
         AnalyticsHelper.OferecerAnuncioParaVer (true, AdvertisingNetwork.Google, "Tela de Pontos");
      }

      // With any stars, the results text is hidden and the stars animate in its place; with zero
      // stars the text stays.
      if (estrelas > 0) {
         textoResultados.gameObject.SetActive (false);
         StartCoroutine (MostrarEstrelas (estrelas));
      }
   }

   //Sem mediação ou anúncios recompensados não há como dobrar as moedas ganhas ao final da fase
   public void OcultarDobrarMoedas () {
      lbDobrarMoedas.gameObject.SetActive (false);
      btAssistirVideo.gameObject.SetActive (false);
      textoSemBonus.gameObject.SetActive (true);
   }

   /// <summary>
   /// Icons are expected to start inactive, and qtd must not exceed estrelasIco's length.
   /// </summary>
   IEnumerator MostrarEstrelas (int qtd) {
      yield return new WaitForSeconds (0.3F);
      //quantidade de estrelas inicialmente desativadas
      for (int i = 0; i < qtd; i++) {
         Image ico = estrelasIco [i];
         ico.gameObject.SetActive (true);

         float escala = 3F;
         UIAudioHelper.GanharEstrela ();

         // Each star shrinks from 3x to 1x at 6 units per second, about a third of a second, then
         // snaps to exactly 1 because the last step can undershoot.
         while (escala > 1F) {
            ico.rectTransform.localScale = Vector3.one * escala;
            escala -= Time.deltaTime * 6F;
            yield return new WaitForEndOfFrame ();
         }
         ico.rectTransform.localScale = Vector3.one;
      }
      yield return new WaitForEndOfFrame ();
   }

   public void AtivarTelaFinal () {
      AnalyticsHelper.VisitouTela ("Tela de Pontos");
      btPause.gameObject.SetActive (false);
      // Hides the time bar's grandparent, the container above the parents that
      // CongelarBarraDeTempo swaps.
      barraDeTempo.gameObject.transform.parent.parent.gameObject.SetActive (false);
      acertos.gameObject.SetActive (false);
      grupoGameOver.SetActive (true);

      // Leaderboard and achievement buttons appear only when the social user is authenticated.
      if (Social.localUser.authenticated) {
         //exibir botões que permitem abrir o platário e as conquistas
         //no Google Games
         lbPlacares.sprite = lbPlacaresGoogle;
         lbConquistas.sprite = lbConquistasGoogle;
         btPlacares.gameObject.SetActive (true);
         btPlacares.onClick.AddListener (VerPlacaresSocial);
         btConquistas.gameObject.SetActive (true);
         btConquistas.onClick.AddListener (VerConquistasSocial);
      }

      if (GameInfo.UsandoGamepad ()) {
         // Gamepad players start with focus on play-again, so the end screen can be driven without
         // a pointer.
         EventSystem.current.SetSelectedGameObject (jogarDeNovo.gameObject);
      }
   }

   void VerPlacaresSocial () {
      UIAudioHelper.ClickBotao ();
      // The leaderboard opened is the current level's name mapped to its platform code.
      SocialHelper.MostrarPlacarEspecifico (
         PlacaresManager.GetCodDaPlataforma (
            LevelManager.GetNomeDoNivel ()));
   }

   void VerConquistasSocial () {
      UIAudioHelper.ClickBotao ();
      Social.ShowAchievementsUI ();
   }

   /// <summary>
   /// When opening, gamepad selection moves to the audio toggle so keys have a target. When
   /// closing, it is cleared so no hidden button keeps focus.
   /// </summary>
   public void AtualizarHUDemPausa (bool emPausa) {
      if (emPausa) {
         lbPause.gameObject.SetActive (false);
         lbRetomar.gameObject.SetActive (true);
         grupoJogoEmPausa.gameObject.SetActive (true);
         //atualizar o botão selecionado na interface para receber o input do teclado ao abrir a tela de pausa
         if (GameInfo.UsandoGamepad ()) {
            EventSystem.current.SetSelectedGameObject (toggleAudio.gameObject);
         }
      } else {
         lbPause.gameObject.SetActive (true);
         lbRetomar.gameObject.SetActive (false);
         grupoJogoEmPausa.gameObject.SetActive (false);
         //limpar esta informação ao fechar a tela de pausa
         if (GameInfo.UsandoGamepad ()) {
            EventSystem.current.SetSelectedGameObject (null);
         }
      }
   }

   public void CongelarBarraDeTempo () {
      // The frozen bar takes the live fill before the swap; DescongelarBarraDeTempo only swaps
      // visibility back and copies nothing.
      barraDeTempoCongelada.fillAmount = barraDeTempo.fillAmount;
      barraDeTempo.transform.parent.gameObject.SetActive (false);
      barraDeTempoCongelada.transform.parent.gameObject.SetActive (true);
   }

   public void DescongelarBarraDeTempo () {
      barraDeTempoCongelada.transform.parent.gameObject.SetActive (false);
      barraDeTempo.transform.parent.gameObject.SetActive (true);
   }

   public void DobrouMoedas () {
      // The bonus shown equals the coins already earned, so doubling 20 coins shows "+20".
      moedasBonus.text = textos.bonus + " +" + moedasFinal.text;
      moedasBonus.gameObject.SetActive (true);
      lbDobrarMoedas.gameObject.SetActive (false);
      btAssistirVideo.gameObject.SetActive (false);
   }

   /// <summary>
   /// ToggleAudio and ToggleVibrate flip these stored flags and return the new value to the caller.
   /// </summary>
   public void AtualizaBotoesOpcoes (bool som, bool vibrar) {
      somOn = som;
      vibrateOn = vibrar;
      AtualizaOpcoesUI ();
   }

   void AtualizaOpcoesUI () {
      if (somOn) {
         lbAudioOn.gameObject.SetActive (true);
         lbAudioOff.gameObject.SetActive (false);
      } else {
         lbAudioOn.gameObject.SetActive (false);
         lbAudioOff.gameObject.SetActive (true);
      }

      if (vibrateOn) {
         lbVibrateOn.gameObject.SetActive (true);
         lbVibrateOff.gameObject.SetActive (false);
      } else {
         lbVibrateOn.gameObject.SetActive (false);
         lbVibrateOff.gameObject.SetActive (true);
      }
   }

   public bool ToggleAudio () {
      somOn = !somOn;
      AtualizaOpcoesUI ();
      return somOn;
   }

   public bool ToggleVibrate () {
      vibrateOn = !vibrateOn;
      AtualizaOpcoesUI ();
      return vibrateOn;
   }

   public void FadeOut () {
      StartCoroutine (FechamentoFade ());
   }
}
