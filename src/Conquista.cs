/*
 * Holds one achievement's code, level name, value and type, plus its ids on two social platforms.
 */
using UnityEngine;

public class Conquista{
	public string codigo;
	public string nomeNivel;
	public int valor;
	
	public string codigoGoogleGames;
	public string codigoGameCenter;
	
	public TipoConquista tipo;
	
	/// <summary>
	/// Always returns codigoGoogleGames.
	/// </summary>
	public string GetCodigoDaPlataformaSocial(){
		return codigoGoogleGames;
	}
}
