using UnityEngine;
using UnityEngine.EventSystems;
//Classe de suporte para navegação na interface do usuário através de um teclado ou gamepad
public class NavegacaoPorTeclas : MonoBehaviour {
   GameObject ultimoUIselecionado;

   void Update () {
      if (GameInfo.UsandoGamepad ()) {
         //Verificar alteração do botão atualmente selecionado na interface
         if (EventSystem.current.currentSelectedGameObject != ultimoUIselecionado) {
            // No sound on the first selection or when selection is cleared.
            if (ultimoUIselecionado != null && EventSystem.current.currentSelectedGameObject != null) {
               //sair da tela de desbloqueio de fase por não ter moedas é um caso excepcional desta verificação
               if (ultimoUIselecionado.gameObject.name.Equals ("btDesbloquear") && EventSystem.current.currentSelectedGameObject.name.Equals ("btConfirmar")) {
                  //nao executa nada
               } else if (ultimoUIselecionado.gameObject.name.Equals ("btConfirmar") && EventSystem.current.currentSelectedGameObject.name.Equals ("btDesbloquear")) {
                  //nao executa nada
               } else {
                  UIAudioHelper.AlternarBotoesUI ();
               }
            }
            // Stored even when silent so the next change compares with the current selection.
            ultimoUIselecionado = EventSystem.current.currentSelectedGameObject;
         }
      }
   }
}
