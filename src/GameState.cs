/// <summary>
/// Lists game phases, numbered implicitly from kStateTUT at zero to kStateAutoGame at nine.
/// </summary>
public enum GameState
{
	kStateTUT,
	kStateLoading,
	kStatePlaying,
	kStateUsingItem,
	kStatePopupLighting,
	kStateSkillLighting,
	kStateLosing,
	kStateWinning,
	kStateEndGame,
	kStateAutoGame
}
