/// <summary>
/// INDEFINIDO is first, so an unset TipoItem reads as INDEFINIDO.
/// </summary>
public enum TipoItem {
	INDEFINIDO, CONGELAR, ACELERAR, INC_TEMPO, REVIVE
}
