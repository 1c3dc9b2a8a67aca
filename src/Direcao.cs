/// <summary>
/// Four direction values; declaration order fixes their integers 0 through 3.
/// </summary>
public enum Direcao {
	ESQUERDA, 
	DIREITA,
	CIMA,
	BAIXO
}
