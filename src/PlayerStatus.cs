/*
 * Scene component that copies the player's inventory and options out of PlayerInfo in Awake and
 * works on those copies during the scene. Awake also registers it as the static instance and
 * applies the saved sound setting to the global volume. Changes reach PlayerInfo and storage only
 * through SalvarSomenteInventario or SalvarSomenteOpcoes. Subclasses supply the HUD refresh
 * through AlterouInventario and GetHUDHelper.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

//Status do Jogador persistido no android (PlayerPrefs)
public class PlayerStatus : MonoBehaviour
{
	protected PlayerInfo playerInfo;
	
	protected int moedas;
	protected int revives;

	//Status efemeros da sessao do usuario
	private string ultimoDiaJogado;
	
	//Opcoes
	public bool vibrar;
	protected bool somLigado;
	public bool modoEconomico;
	public SystemLanguage idioma;
		
	/// <summary>
	/// Same list object that PlayerInfo holds, so unlocks made there show up here.
	/// </summary>
	private List<NivelInfo> niveisDesbloqueados;
	
	//Singleton - Instancia Global
	private static PlayerStatus instance;
	
	public static PlayerStatus GetInstance(){
		return instance;
	}

	protected virtual void Awake ()
	{
		instance = this;
		playerInfo = PlayerInfo.GetInstance();
		niveisDesbloqueados = playerInfo.GetNiveisDesbloqueados();
		
		moedas = playerInfo.GetMoedas ();
		revives = playerInfo.GetRevives ();
        ultimoDiaJogado = playerInfo.GetUltimoDiaJogado();
		vibrar = playerInfo.GetVibrate ();
		somLigado = playerInfo.GetAudio ();
		if(somLigado){
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}
		idioma = playerInfo.GetIdioma();
		
		SetupModoEconomico(playerInfo.GetModoEconomico());
	}
	
	protected virtual void Start(){
		AlterouInventario();
	}
	
	public void SetIdioma(SystemLanguage i){
		idioma = i;
	}
	
	public SystemLanguage GetIdioma(){
		return idioma;
	}
	
	public void SetUltimoDiaJogado(string vl){
		ultimoDiaJogado = vl;
		playerInfo.SetUltimoDiaJogado(ultimoDiaJogado);
	}
	
	public string GetUltimoDiaJogado(){
		return ultimoDiaJogado;
	}
	
	public virtual void SetupModoEconomico(bool vl){
        modoEconomico = vl;
	}
	
	/// <summary>
	/// Stores the flag only; the global volume is set from it in Awake.
	/// </summary>
	public void SetSom(bool vl){
		somLigado = vl; 
	}
	
	public bool GetSom(){
		return somLigado;
	}
	
	/// <summary>
	/// The HUD animation gets the previous total and the amount, so 100 coins plus 20 animates from
	/// 100 by 20.
	/// </summary>
	public void AddMoedas (int vl, bool animar)
	{
		moedas += vl;
		AlterouInventario();
		if(animar){
			HUDHelper hudH =  GetHUDHelper();
			if(hudH != null){
			  hudH.AnimarAdicaoDeMoedas(moedas-vl, vl);
			}
		}
	}
	
	public int GetMoedas ()
	{
		return moedas;
	}
	
	/// <summary>
	/// Clamps at zero, so 15 coins minus 20 leaves 0.
	/// </summary>
	public void RemoverMoedas (int vl)
	{
		moedas -= vl;
		if(moedas < 0){
			moedas = 0;
		}
		AlterouInventario ();
	}
	
	public void AddRevive (int vl)
	{
		revives += vl;
		AlterouInventario();
	}
	
	public int GetRevives ()
	{
		return revives;
	}
	
	public void RemoverRevives (int vl)
	{
		revives -= vl;
		if(revives < 0){
			revives = 0;
		}
		AlterouInventario ();
	}
	
	public NivelInfo GetNivel (string nomeDoNivel){
		if(nomeDoNivel != null && !nomeDoNivel.Equals(string.Empty)){
			foreach (NivelInfo nivel in niveisDesbloqueados) {
				if (nivel.nome.Equals(nomeDoNivel)) {
					return nivel;
				}
			}
		}
		return null;
	}
	
	public int GetTotalDeNiveisDesbloqueados(){
		return niveisDesbloqueados.Count;
	}
	
    protected virtual void AlterouInventario(){
	}

    protected virtual HUDHelper GetHUDHelper(){
        return null;
    }
	
	public void SalvarSomenteInventario(){
		playerInfo.SetMoedas(moedas);
		playerInfo.SetRevives(revives);
		playerInfo.Salvar();
	}
	
	/// <summary>
	/// Salvar writes the whole PlayerInfo snapshot, including coins and revives as PlayerInfo last
	/// received them.
	/// </summary>
	public void SalvarSomenteOpcoes(){
		playerInfo.SetAudio(somLigado);
		playerInfo.SetModoEconomico(modoEconomico);
		playerInfo.SetVibrate(vibrar);
		playerInfo.SetIdioma(idioma);
		playerInfo.Salvar();
	}
	
	//Utilizado na tela da loja
	public void AdicionarItemAoInventorio(TipoItemInventario tipo, int quantidade){
		bool nSalvar = false;
		switch(tipo){
			case TipoItemInventario.MOEDAS:
				AddMoedas(quantidade, true);	
			break;
			case TipoItemInventario.REVIVES:
				AddRevive(quantidade);	
			break;
			default:
			nSalvar = true;
		    break;
		}
		if(!nSalvar){
			SalvarSomenteInventario();
		}
	}
}
