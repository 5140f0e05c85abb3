/// <summary>
/// Screens of the in-game menu (MenuGames.ChangeScreen): hidden, level start, playing, paused,
/// solutions, end of game and rating.
/// </summary>
public enum StatusMenuGames
{
	MenuDisabled,
	StartGame,
	Game,
	GamePausa,
	Solutions,
	EndGame,
	RateGame
}
