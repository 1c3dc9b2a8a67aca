/// <summary>
/// INDEFINIDO comes first, so it is the zero and default value.
/// </summary>
public enum TipoConquista {
	INDEFINIDO, ESTRELAS, NOTURNO
}
