public class Placar {

	public string codigo;
	public string nomeNivel;
	public int valor;
	public string codigoGoogleGames;
	public string codigoGameCenter;

	/// <summary>
	/// This always returns codigoGoogleGames.
	/// </summary>
	public string GetCodigoDaPlataformaSocial()
	{
		return codigoGoogleGames;
	}
}
