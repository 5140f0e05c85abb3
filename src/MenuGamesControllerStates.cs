/// <summary>
/// The game menu screens under the name Level1Ingles3 reads them by. Each value is the
/// StatusMenuGames one, so it compares with MenuGames.actualScreen.
/// </summary>
public class MenuGamesControllerStates
{
	public static class StatusMenuGames
	{
		public const global::StatusMenuGames Game = global::StatusMenuGames.Game;
	}
}
