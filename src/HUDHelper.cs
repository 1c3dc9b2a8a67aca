/*
 * Base MonoBehaviour for HUD screens. On Start it publishes its canvas scaler through a static
 * accessor, adjusts that scaler for wide screens, and plays an opening wipe on a fill image.
 * Subclasses call FechamentoFade to run the reverse wipe. The coin label can be set directly, or
 * counted up in steps by a coroutine while estaAnimandoMoedas stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Classe base para HUDs
public class HUDHelper : MonoBehaviour {
   public CanvasScaler canvasScaler;
   public Image fade;
   public Text moedas;

   /// <summary>
   /// Static, so the scaler returned is the one from the last HUD whose Start ran with a scaler
   /// assigned; GetCanvasScaler returns null before that.
   /// </summary>
   private static CanvasScaler cnvsSclr;

   protected int moedasAnim;
   protected bool estaAnimandoMoedas;

   public static CanvasScaler GetCanvasScaler () {
      return cnvsSclr;
   }

   protected virtual void Start () {
      if (canvasScaler) {
         cnvsSclr = canvasScaler;
         // The float cast avoids integer division: 1920x1080 gives about 1.78 and keeps the
         // default match, while 2340x1080 gives about 2.17 and reaches the branch below.
         float aspectRatio = (float) Screen.width / Screen.height;
         //Em tablets 7" a razão entre largura e altura é 1.9. Este é o valor máximo esperado
         if (aspectRatio >= 1.9f) {
            // 0.5 weighs screen width and height equally when scaling the canvas.
            canvasScaler.matchWidthOrHeight = 0.5F;
         }
      }

      if (fade) {
         fade.fillAmount = 1;
         StartCoroutine (FadeAbertura ());
      }
   }

   IEnumerator FadeAbertura () {
      while (fade.fillAmount > 0) {
         // At 2 units per second, a full wipe from 1 to 0 takes about half a second.
         fade.fillAmount -= Time.deltaTime * 2f;
         yield return new WaitForEndOfFrame ();
      }
      // The image is deactivated once empty so it no longer sits over the screen.
      fade.gameObject.SetActive (false);
   }

   protected IEnumerator FechamentoFade () {
      // Reactivated first because FadeAbertura turned the object off; this wipe stops at full fill
      // and leaves the screen covered.
      fade.gameObject.SetActive (true);
      while (fade.fillAmount < 1) {
         fade.fillAmount += Time.deltaTime * 2f;
         yield return new WaitForEndOfFrame ();
      }
   }

   public void AtualizarMoedas(string texto) {
      if (moedas) {
         moedas.text = texto;
      }
   }

   //exibir uma animação de crescimento da contagem de moedas atuais
   public void AnimarAdicaoDeMoedas (int moedasAtuais, int moedasRecebidas) {
      estaAnimandoMoedas = true;
      StartCoroutine (AnimarIncrementoDeMoedas (moedasAtuais, moedasRecebidas));
   }
   IEnumerator AnimarIncrementoDeMoedas (int moedasAtuais, int moedasRecebidas) {
      int moedasFinal = moedasAtuais + moedasRecebidas;
      // Step is a tenth of the coins received, at least 1. For example, 35 received gives step 3,
      // and the loop adds 3 twelve times (36, about 1.2 s). The overshoot is then replaced by the
      // exact total on the final write. With 0 received the loop does not run.
      int deltaMoedas = Mathf.Max (1, moedasRecebidas / 10);

      UIAudioHelper.SequenciaMoedas ();
      while (moedasRecebidas > 0) {
         moedasAtuais += deltaMoedas;
         moedasRecebidas -= deltaMoedas;
         moedas.text = moedasAtuais.ToString ();
         yield return new WaitForSeconds (0.1f);
      }
      moedas.text = moedasFinal.ToString ();
      estaAnimandoMoedas = false;
   }
}
