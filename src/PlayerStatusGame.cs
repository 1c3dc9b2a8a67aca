/*
 * Match-time player status that tracks the score and the coins gained since the match began.
 * FinalizarPartida runs once: it saves coins, revives and the level score through PlayerInfo,
 * fills the end screen and removes this component. After that, inventory changes no longer touch
 * the HUD.
 */
using UnityEngine;

//Status da pagina atual da pessoa, efemero (PlayerStatus)
public class PlayerStatusGame : PlayerStatus
{
	private int pontuacao;
	private int pontuacaoMaxima;

	//Atributos da pagina
	private NivelInfo nivelAtivo;
	
	//Somente para calcular o total de moedas nesta partida
	private int moedasColetadas;
	private int moedasInit;
	private bool finalizouPartida;
	
	/// <summary>
	/// The record and level must be read before base.Start, whose AlterouInventario shows the
	/// record on the HUD.
	/// </summary>
	protected override void Start(){
		pontuacaoMaxima = playerInfo.GetPontuacaoMaxima(LevelManager.GetNomeDoNivel());
		nivelAtivo = GetNivel(LevelManager.GetNomeDoNivel());
		base.Start();
		// The baseline is taken after base.Start, so the count computed there against zero is
		// reset just below.
		moedasInit = moedas;
		moedasColetadas = 0;
	}
	
	public NivelInfo GetNivelAtivo(){
		return nivelAtivo;
	}
	
	public void AddPonto (int vl){
			pontuacao += vl;
        AlterouInventario();
    }
	
	public int GetPontuacao ()
	{
		return pontuacao;
	}
	
	public int GetPontuacaoMaxima ()
	{
		return pontuacaoMaxima;
	}
	
    public void FinalizarPartida(string nomeDoNivel, int estrelasIneditas, MotivoGameOver motivo)
	{
		if(finalizouPartida){
			return;
		}
		
		playerInfo.SetMoedas(moedas);
		playerInfo.SetRevives(revives);
		playerInfo.AtualizarPlacaresDoNivel(nomeDoNivel, pontuacao);
		playerInfo.Salvar();
		if(HUDHelperGame.GetInstance()){
			HUDHelperGame.GetInstance().PreencheTelaFinal(pontuacao, moedasColetadas, 
                estrelasIneditas, motivo);
        }
        finalizouPartida = true;
        Destroy(this);
	}

    protected override void AlterouInventario()
	{
		if(finalizouPartida){
			return;
		}
        // For example, 50 coins at the start and 62 now gives 12 collected.
        moedasColetadas = moedas - moedasInit;        
        if (HUDHelperGame.GetInstance()) {
            HUDHelperGame.GetInstance ().AtualizarMoedas (moedas.ToString());
			HUDHelperGame.GetInstance().AtualizarAcertos(pontuacao.ToString());
			HUDHelperGame.GetInstance().AtualizarRecorde(pontuacaoMaxima.ToString());
        }
    }

    protected override HUDHelper GetHUDHelper(){
        return HUDHelperGame.GetInstance();
    }

    public int GetMoedasColetadas (){
        return moedasColetadas;
    }
}
