/*
 * Shows a smoothed frame rate: each frame the averaged frame time moves 10% toward the latest one,
 * and its reciprocal, rounded up, is written to the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MostrarFPS : MonoBehaviour {

   float deltaTime = 0.0f;
   string texto;
   public Text textoLab;

   void Update () {
      deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
      float fps = 1.0f / deltaTime;
      texto = Mathf.Ceil (fps).ToString ();
      textoLab.text = texto;
   }
}
