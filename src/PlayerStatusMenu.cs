/*
 * Menu variant of the player status: inventory changes refresh the menu HUD coin text, economy
 * mode caps the frame rate at 30 instead of 60, and level unlocks go straight to PlayerInfo.
 */
using UnityEngine;

public class PlayerStatusMenu : PlayerStatus
{
    protected override void AlterouInventario()
	{
        if (HUDHelperMenu.GetInstance()) {
            HUDHelperMenu.GetInstance ().AtualizarMoedas (moedas.ToString());
        }
    }
	
	public void DesbloquearNivel(string nomeDoNivel){
		playerInfo.DesbloquearNivel(nomeDoNivel);
	}

	public override void SetupModoEconomico(bool vl){
		modoEconomico = vl;
		if(modoEconomico){
			Application.targetFrameRate = 30;
		}else{
			Application.targetFrameRate = 60;
		}
	}

    protected override HUDHelper GetHUDHelper(){
        return HUDHelperMenu.GetInstance();
    }
}
