/// <summary>
/// INDEFINIDO is first, so it is the type's default value of zero.
/// </summary>
public enum TipoItemInventario {
	INDEFINIDO, MOEDAS, REVIVES
}
