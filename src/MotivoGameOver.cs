/// <summary>
/// Two end-of-game reasons; FIM_DO_TEMPO is first and so the default value.
/// </summary>
public enum MotivoGameOver {
	FIM_DO_TEMPO, 
	LADO_ERRADO
}
