using UnityEngine;

/// <summary>
/// A game button of the main menu's games panel: the game at position indexGame of the chosen
/// subject and course (GamesManager.myListGamesSubject). Its name shows while the panel is open; a
/// tap chooses the game, gets its levels data from the platform and opens its levels screen once
/// the game's bundle is loaded.
/// </summary>
public class ButtomControllerGames : MonoBehaviour, JugadasLevelsGeneralInterface {

	public MenuUIManager menuUIManager;
	public int indexGame;
	public TextMesh textName;

	// The panel is opened after the subject's games are listed, so each button takes its game then.
	void OnEnable () {
		bool hasGame = indexGame < GamesManager.getInstance ().myListGamesSubject.Count;
		textName.text = !hasGame ? string.Empty : SystemConfig.getInstance ().actualLanguage.iso.Equals ("en_EN") ? GamesManager.getInstance ().myListGamesSubject [indexGame].NameFreemiumEn : GamesManager.getInstance ().myListGamesSubject [indexGame].NameFreemium;
		GetComponent<Collider2D> ().enabled = hasGame;
	}

	void OnMouseDown () {
		if (GUIUtility.hotControl == 0 && !MenuUIManager.showHelp && indexGame < GamesManager.getInstance ().myListGamesSubject.Count) {
			if (menuUIManager.audioManager != null) {
				menuUIManager.audioManager.PlayFX ("Siguiente");
			}
			ObjectJuego game = GamesManager.getInstance ().myListGamesSubject [indexGame];
			GamesManager.getInstance ().myGameSelect = game;
			// The levels screen opens the levels up to the one the child has reached in this game.
			PlayerController.getInstance ().dataSystem._level = game.Configgamelevel;
			JugadasLevelsGeneral.getInstance ().LoadLevelsGameServer (game, this);
		}
	}

	public void FinishLoadJugadasLevels () {
		AssetsBundleManager.getInstance ().LoadAssetBundlesGameAndSceneLevels ();
	}
}
