/// <summary>
/// Three outcome states; SEM_RESPOSTA is first, so it is the type's default value.
/// </summary>
public enum ResultadoRewarded {
	SEM_RESPOSTA, CONCLUIDO, CANCELADO
}
