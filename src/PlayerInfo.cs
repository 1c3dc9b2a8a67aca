/*
 * Holds the persistent player data in a lazily created singleton: coins, revives, per-level
 * progress, options and the last day played. The private constructor loads everything from the
 * JSON under the PlayerPrefs key Save, or starts fresh with only the Porto level unlocked. Setters
 * change memory only, and Salvar writes the whole snapshot back. GetNiveisDesbloqueados hands out
 * the live list, so levels added through it or by the methods here are saved on the next Salvar.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class NivelInfo{
	public string nome;
	public int estrelas;
	public int recorde;
	public bool desbloqueado;
}

public class CustoNivel{
	public string nome;
	private int custo;
	
	public int GetCusto(){
		return custo;
	}
	
	public void SetCusto(int c){
		custo = c;
	}
}


public class PlayerInfo
{
    //Inventario
    private List<NivelInfo> niveisJogados;
    private int moedas;
    private int revives;
    
    private PlayerOptions opcoes;
    
    //Data do ultimo dia em que o jogador jogou
    private string ultimoDiaJogado;

    private static PlayerInfo instance;
	
	/// <summary>
	/// The short field names are the JSON keys of existing saves; renaming one makes JsonUtility
	/// leave that value at its default on load.
	/// </summary>
	[System.Serializable]
	private class SaveInfo{
	   public int m;
	   public int r;
	   public List<NivelInfo> nj;
	   public PlayerOptions o;
       public string ud;
	   
       public SaveInfo(int _moedas, int _revives, 
		   List<NivelInfo> _niveisJogados, PlayerOptions _opcoes, string _ultimoDiaJogado){
          m = _moedas;
          r = _revives;
          nj = _niveisJogados;
          o = _opcoes;
          ud = _ultimoDiaJogado;
       }
	}
	
	private PlayerInfo(){
		if(PlayerPrefs.HasKey("Save")){
			string json = PlayerPrefs.GetString("Save");
			SaveInfo save = JsonUtility.FromJson<SaveInfo>(json);
			moedas = save.m;
			revives = save.r;
			niveisJogados = save.nj;
			opcoes = save.o;
            ultimoDiaJogado = save.ud;
		}else{
			moedas = 0;
			revives = 0;
			opcoes = new PlayerOptions();
			niveisJogados = new List<NivelInfo>();
			NivelInfo info = new NivelInfo();
			info.nome = "Porto";
			info.desbloqueado = true;
			niveisJogados.Add(info);
		}
	}

    /// <summary>
    /// Created on first call, so the save string is read once per run.
    /// </summary>
    public static PlayerInfo GetInstance(){
        if (instance == null){
            instance = new PlayerInfo();
        }
        return instance;
    }
	
	public void Salvar(){
		SaveInfo save = new SaveInfo(moedas, revives, niveisJogados, opcoes, ultimoDiaJogado);
		var json = JsonUtility.ToJson (save);
		PlayerPrefs.SetString("Save", json);
		PlayerPrefs.Save();
	}
	
	public List<NivelInfo> GetNiveisDesbloqueados(){
		return niveisJogados;
	}
	
	/// <summary>
	/// Linear search by exact name; a null, empty or unknown name gives 0.
	/// </summary>
	public int GetPontuacaoMaxima (string nomeDoNivel){
        if(nomeDoNivel != null && !nomeDoNivel.Equals(string.Empty)){
		    foreach(NivelInfo nivel in niveisJogados){
			    if(nivel.nome.Equals(nomeDoNivel)){
				    return nivel.recorde;
			    }
		    }
		}
		return 0;
	}
	
	public int GetMoedas(){
		return moedas;
	}
	
	public void SetMoedas(int vl){
		moedas = vl;
	}
	
	public int GetRevives(){
		return revives;
	}
	
	public void SetRevives(int vl){
		revives = vl;
	}
	
	/// <summary>
	/// Adds an unlocked entry with a zero record unless the name is already listed, so repeated
	/// unlocks create no duplicates.
	/// </summary>
	public void DesbloquearNivel(string nomeDoNivel){
		foreach(NivelInfo nivel in niveisJogados){
			if(nivel.nome.Equals(nomeDoNivel)){
                return;
			}
		}
        NivelInfo mnInfo = new NivelInfo();
        mnInfo.nome = nomeDoNivel;
        mnInfo.desbloqueado = true;
        niveisJogados.Add(mnInfo);
	}
	
	/// <summary>
	/// Only raises a record: a stored 12 and a new 9 keep 12. Zero or negative scores are ignored,
	/// and an unknown level is added as unlocked with this score.
	/// </summary>
	public void AtualizarPlacaresDoNivel(string nomeDoNivel, int acertos){
        if(acertos <= 0){
            return;
        }
		foreach(NivelInfo nivel in niveisJogados){
			if(nivel.nome.Equals(nomeDoNivel)){
				if(nivel.recorde < acertos){
					nivel.recorde = acertos;
				}
				return;
			}
		}
		AdicionarPlacar(nomeDoNivel, acertos);
	}
	
	/// <summary>
	/// Skips null or empty names and creates the list if it is missing.
	/// </summary>
	private void AdicionarPlacar(string nomeDoNivel, int acertos){
		if(nomeDoNivel != null && !nomeDoNivel.Equals(string.Empty)){
            if(niveisJogados == null){
                niveisJogados = new List<NivelInfo>();
            }
			NivelInfo nivel = new NivelInfo();
			nivel.nome = nomeDoNivel;
			nivel.recorde = acertos;
			nivel.desbloqueado = true;
			niveisJogados.Add(nivel);
		}
	}
	
	//Ultimo dia em que o jogador jogou
	public string GetUltimoDiaJogado(){
		return ultimoDiaJogado;
	}
	
	public void SetUltimoDiaJogado(string vl){
		ultimoDiaJogado = vl;
	}
	
	public bool GetAudio(){
		return opcoes.audioOn;
	}
	
	public void SetAudio(bool vl){
		opcoes.audioOn = vl;
	}
	
	public bool GetVibrate(){
		return opcoes.vibrateOn;
	}
	
	public void SetVibrate(bool vl){
		opcoes.vibrateOn = vl;
	}
	
	public bool GetModoEconomico(){
		return opcoes.modoEconomico;
	}
	
	public void SetModoEconomico(bool vl){
		opcoes.modoEconomico = vl;
	}
	
	public SystemLanguage GetIdioma(){
		return opcoes.idioma;
	}
	
	public void SetIdioma(SystemLanguage vl){
		opcoes.idioma = vl;
	}
}


[System.Serializable]
public class PlayerOptions{
	public SystemLanguage idioma;
	public bool audioOn;
	public bool vibrateOn;
	public bool modoEconomico;
	
	/// <summary>
	/// Defaults to audio and vibration on and economy mode off. The language follows the system
	/// only for English, Portuguese or Spanish, so a French device gets English.
	/// </summary>
	public PlayerOptions(){
        audioOn = true;
        vibrateOn = true;
        modoEconomico = false;
        if(Application.systemLanguage == SystemLanguage.English || Application.systemLanguage == SystemLanguage.Portuguese || Application.systemLanguage == SystemLanguage.Spanish){
            idioma = Application.systemLanguage;
        }else{
        	idioma = SystemLanguage.English;
        }
	}
}
