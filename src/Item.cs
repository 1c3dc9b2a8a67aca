/*
 * Collectible item that registers itself with GameManager on Awake and scrolls its aura texture
 * every frame. Until Coletou runs, the occupying vehicle is pinned to the item's position;
 * afterwards the item follows that vehicle's destination instead. Coletou plays the item sound at
 * the camera and switches to the inactive texture.
 */
using UnityEngine;

public class Item : Slot {
   public TipoItem tipoDoItem;
   public Renderer meshItem;
   public Texture texturaItemDesativado;
   public Renderer auraMesh;
   public Texture texturaAura;

   public AudioClip somDoItem;
   public float volumeSom = 1F;
   private float auraOffset;
   private Veiculo slotOcupado;
   private bool coletado;

#region FUNCOES_BASICAS_DE_SCRIPTING
   void Awake () {
      GameManager.SetItemInstanciado (this);
      if (auraMesh && texturaAura) {
         auraMesh.material.mainTexture = texturaAura;
      }
   }

   void Update () {
      //movimenta a textura de oni
      if (auraMesh) {
         auraMesh.material.mainTextureOffset = new Vector2 (auraOffset, 0);
         // The offset grows by one unit per second, so the aura texture keeps scrolling sideways.
         auraOffset += Time.deltaTime;
      }

      if (slotOcupado) {
         if (coletado) {
            SetPosicaoDestino (slotOcupado.GetPosicaoDestino ());
         } else {
            slotOcupado.transform.position = this.transform.position;
         }
      }

   }
#endregion

   public void SetSlotQueOcupou (Veiculo s) {
      slotOcupado = s;
   }

   public void Coletou () {
      // The guard makes the sound and texture swap happen only on the first call.
      if (!coletado) {
         coletado = true;

         if (somDoItem) {
            AudioSource.PlayClipAtPoint (somDoItem, Camera.main.transform.position, volumeSom);
         }
         Desativar ();
      }
   }

   void Desativar () {
      if (auraMesh) {
         auraMesh.gameObject.SetActive (false);
      }
      meshItem.material.mainTexture = texturaItemDesativado;
   }

}
