using UnityEngine;

public class Conquista{
	public string codigo;
	public string nomeNivel;
	public int valor;
	
	public string codigoGoogleGames;
	public string codigoGameCenter;
	
	public TipoConquista tipo;
	
	/// <summary>
	/// Always returns codigoGoogleGames; the value of codigo is overwritten.
	/// </summary>
	public string GetCodigoDaPlataformaSocial(){
		string res = codigo;
		res = codigoGoogleGames;
		return res;
	}
}
