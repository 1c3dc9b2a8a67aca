public class Placar {

	public string codigo;
	public string nomeNivel;
	public int valor;
	public string codigoGoogleGames;
	public string codigoGameCenter;

	/// <summary>
	/// This always returns codigoGoogleGames; the codigo assignment is overwritten.
	/// </summary>
	public string GetCodigoDaPlataformaSocial()
	{
		string ret = codigo;
		ret = codigoGoogleGames;
		return ret;
	}
}
