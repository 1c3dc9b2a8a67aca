/// <summary>
/// Two-member enum; JOGAR_DE_NOVO is first, so it is the default value.
/// </summary>
public enum AcaoPosGameOver {
	JOGAR_DE_NOVO,
	VOLTAR_AO_MENU
}
