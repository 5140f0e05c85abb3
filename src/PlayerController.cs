using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Holds the player's data (dataSystem) and keeps it in PlayerPrefs as one JSON record: the session
/// credentials, the language, the current profile (username, id), its games (level and best stars
/// per level, in the shape of the server's user info), the plays not yet sent (metrics) and the
/// battle results not yet sent. The game-centre build saves under "dataSystem", the one-game and
/// pay-per-download builds under "dataSystemPPD".
/// </summary>
public class PlayerController
{
	private static PlayerController instance;

	const string keySave = "dataSystem";
	const string keySavePPD = "dataSystemPPD";
	// Operation told to PlayerControllerInterface
	const int operation_LoadData = 1;

	//**********
	// ATTRIBUTES
	//**********
	public DataSystem dataSystem = new DataSystem();

	public static PlayerController getInstance()
	{
		if (instance == null)
		{
			instance = new PlayerController();
		}
		return instance;
	}

	//**********
	// METHODS
	//**********
	/// <summary>
	/// Loads the saved session, profile (with its games and language), plays and battles, then
	/// tells playerControllerInterface.
	/// </summary>
	public void LoadData(PlayerControllerInterface playerControllerInterface)
	{
		JSONObject saved = JSONObject.Parse(PlayerPrefs.GetString(keySave));
		if (saved != null)
		{
			dataSystem.usernameSession = saved.GetString("usernameSession");
			dataSystem.passwordSession = saved.GetString("passwordSession");
			JsonParserCustom.getInstance().ParserGetUserInfo(saved, dataSystem);
			Restore(saved, dataSystem._enanoActual);
		}
		if (playerControllerInterface != null)
		{
			playerControllerInterface.FinishOperationPlayerController(operation_LoadData);
		}
	}

	/// <summary>
	/// Loads the saved language, progress and plays into the current (guest) profile and the
	/// catalogue, and takes the level reached in the chosen game.
	/// </summary>
	public void LoadDataPPD()
	{
		JSONObject saved = JSONObject.Parse(PlayerPrefs.GetString(keySavePPD));
		if (saved != null)
		{
			if (saved.GetValue("language") != null)
			{
				SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(saved.GetString("language"));
			}
			Restore(saved, dataSystem._enanoActual);
		}
		foreach (ObjectJuego game in GamesManager.getInstance().myListSystemGames)
		{
			ObjectJuego mine = dataSystem._enanoActual.myListSystemGames.Find(x => x.Configtitle == game.Configtitle);
			if (mine != null)
			{
				game.Configgamelevel = mine.Configgamelevel;
				game.MyListTypeStars = mine.MyListTypeStars;
			}
		}
		dataSystem._level = GamesManager.getInstance().myGameSelect.Configgamelevel;
	}

	public void SaveGame()
	{
		Save(keySave);
	}

	public void SaveGamePPD()
	{
		Save(keySavePPD);
	}

	// The battles waiting to be sent are part of the saved record.
	public void SaveBattle()
	{
		SaveGame();
	}

	/// <summary>
	/// After the server's user info replaced the profile: puts back what this device saved for the
	/// same profile and the server may not have yet (progress, plays and battles not sent).
	/// </summary>
	public void RestoreMyInfo()
	{
		JSONObject saved = JSONObject.Parse(PlayerPrefs.GetString(keySave));
		if (saved != null && saved.GetString("username") == dataSystem._enanoActual.Username)
		{
			Restore(saved, dataSystem._enanoActual);
		}
	}

	/// <summary>
	/// Keeps the best stars of the level played in the chosen game and in the profile's copy.
	/// </summary>
	public void SaveStars(int level, int stars)
	{
		ObjectJuego game = GamesManager.getInstance().myGameSelect;
		SetStars(game, level, stars);
		MyGame(dataSystem._enanoActual, game).MyListTypeStars = game.MyListTypeStars;
	}

	/// <summary>
	/// With a star or more at the level reached (below 4, Enano.LevelUp), the chosen game goes up
	/// a level; true when it did.
	/// </summary>
	public bool LevelUp(int level, int stars)
	{
		Enano enano = dataSystem._enanoActual;
		enano.Level = dataSystem._level;
		if (stars < 1 || !enano.LevelUp(level))
		{
			return false;
		}
		ObjectJuego game = GamesManager.getInstance().myGameSelect;
		game.Configgamelevel = enano.Level;
		MyGame(enano, game).Configgamelevel = enano.Level;
		return true;
	}

	public void SetUserLogin(bool login)
	{
		dataSystem._login = login;
	}

	/// <summary>
	/// The plays were received by the server: they are dropped and the record saved.
	/// </summary>
	public void ResetMetric()
	{
		dataSystem._enanoActual._metrics.Clear();
		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
			SaveGame();
		else
			SaveGamePPD();
	}

	// The plays not yet sent, as a JSON array of Partida objects.
	public string getMetricsJSON()
	{
		return "[" + string.Join(",", dataSystem._enanoActual._metrics) + "]";
	}

	void Save(string key)
	{
		Enano enano = dataSystem._enanoActual;
		JSONObject record = new JSONObject();
		record.Add("usernameSession", dataSystem.usernameSession);
		record.Add("passwordSession", dataSystem.passwordSession);
		record.Add("language", SystemConfig.getInstance().actualLanguage.iso);
		record.Add("username", enano.Username);
		record.Add("id", enano.Id);
		JSONArray juegos = new JSONArray();
		foreach (ObjectJuego game in enano.myListSystemGames)
		{
			JSONObject juego = new JSONObject();
			JSONArray niveles = new JSONArray();
			foreach (int stars in game.MyListTypeStars)
				niveles.Add(stars);
			juego.Add("nombre", game.Configtitle);
			juego.Add("nivel", game.Configgamelevel);
			juego.Add("niveles", niveles);
			juegos.Add(juego);
		}
		record.Add("juegos", juegos);
		record.Add("metricas", JSONArray.Parse(getMetricsJSON()));
		JSONArray batallas = new JSONArray();
		foreach (ObjectBattle battle in enano.ListBattlesPendSend)
		{
			JSONObject batalla = new JSONObject();
			batalla.Add("idBattle", battle.IdBattle);
			batalla.Add("status", (int)battle.statusBattle);
			batalla.Add("score", battle.ResultBattleUserscore);
			batalla.Add("totalQuestions", battle.ResultBattleUserAnswers);
			batalla.Add("rightQuestions", battle.ResultBattleUserAnswersCorrect);
			batalla.Add("totalTime", battle.TimeGameQuestions);
			batalla.Add("GameTime", battle.ResultBattleUserTimeGame);
			batallas.Add(batalla);
		}
		record.Add("batallas", batallas);
		PlayerPrefs.SetString(key, record.ToString());
		PlayerPrefs.Save();
	}

	// Puts the saved games (keeping the higher level and best stars), plays and battles in enano.
	void Restore(JSONObject saved, Enano enano)
	{
		Enano local = new Enano();
		JsonParserCustom.getInstance().ParserListStar(saved.GetArray("juegos"), local);
		foreach (ObjectJuego game in local.myListSystemGames)
		{
			ObjectJuego mine = MyGame(enano, game);
			mine.Configgamelevel = Mathf.Max(mine.Configgamelevel, game.Configgamelevel);
			for (int i = 0; i < game.MyListTypeStars.Count; i++)
				SetStars(mine, i + 1, game.MyListTypeStars[i]);
		}

		enano._metrics = new List<Partida>();
		JSONArray metricas = saved.GetArray("metricas");
		for (int i = 0; metricas != null && i < metricas.Length; i++)
		{
			JSONObject m = metricas[i].Obj;
			Partida partida = new Partida();
			partida.Descripcion = m.GetString("descripcion");
			partida.Enano = (int)m.GetNumber("enano");
			partida.Juego = m.GetString("juego");
			partida.Nivel = (int)m.GetNumber("nivel");
			partida.Conexion = m.GetString("conexion");
			partida.Estrellas = (float)m.GetNumber("estrellas");
			partida.TiempoReferencia = (float)m.GetNumber("tiempoReferencia");
			partida.TiempoUsado = (float)m.GetNumber("tiempoUsado");
			partida.Score = (float)m.GetNumber("score");
			partida.UltimoEjercicio = (float)m.GetNumber("ultimoEjercicio");
			partida.Fallos = (float)m.GetNumber("fallos");
			partida.Aciertos = (float)m.GetNumber("aciertos");
			partida.EjercicioReferencia = (float)m.GetNumber("ejercicioReferencia");
			// No code adds attributes to a play or a move, so none are read back.
			partida.Atributos = new List<Atributo>();
			partida.Jugadas = new List<Jugada>();
			JSONArray jugadas = m.GetArray("jugadas");
			for (int j = 0; jugadas != null && j < jugadas.Length; j++)
			{
				Jugada jugada = new Jugada();
				jugada.Descripcion = jugadas[j].Obj.GetString("descripcion");
				jugada.Fallos = (float)jugadas[j].Obj.GetNumber("fallos");
				jugada.Acierto = (float)jugadas[j].Obj.GetNumber("acierto");
				jugada.TiempoEjercicio = (float)jugadas[j].Obj.GetNumber("tiempoEjercicio");
				partida.Jugadas.Add(jugada);
			}
			enano._metrics.Add(partida);
		}

		enano.ListBattlesPendSend = new List<ObjectBattle>();
		JSONArray batallas = saved.GetArray("batallas");
		for (int i = 0; batallas != null && i < batallas.Length; i++)
		{
			JSONObject b = batallas[i].Obj;
			ObjectBattle battle = new ObjectBattle();
			battle.IdBattle = (int)b.GetNumber("idBattle");
			battle.statusBattle = (ObjectBattle.StatusBattle)(int)b.GetNumber("status");
			battle.ResultBattleUserscore = (int)b.GetNumber("score");
			battle.ResultBattleUserAnswers = (int)b.GetNumber("totalQuestions");
			battle.ResultBattleUserAnswersCorrect = (int)b.GetNumber("rightQuestions");
			battle.TimeGameQuestions = (int)b.GetNumber("totalTime");
			battle.ResultBattleUserTimeGame = (int)b.GetNumber("GameTime");
			enano.ListBattlesPendSend.Add(battle);
		}
	}

	// The profile's copy of a game (its level and stars), added when the profile has none.
	ObjectJuego MyGame(Enano enano, ObjectJuego game)
	{
		ObjectJuego mine = enano.myListSystemGames.Find(x => x.Configtitle == game.Configtitle);
		if (mine == null)
		{
			mine = new ObjectJuego { Configtitle = game.Configtitle, Configgamelevel = game.Configgamelevel };
			enano.myListSystemGames.Add(mine);
		}
		return mine;
	}

	// Stars of a level (index level - 1) keep the best result.
	void SetStars(ObjectJuego game, int level, int stars)
	{
		while (game.MyListTypeStars.Count < level)
			game.MyListTypeStars.Add(0);
		game.MyListTypeStars[level - 1] = Mathf.Max(game.MyListTypeStars[level - 1], stars);
	}
}
