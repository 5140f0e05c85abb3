/*
 * Holds the question records of the selected game and serves them by level.
 * JugadaRespuestasGeneral is one record, and JugadasLevelsGeneral is a lazily created singleton
 * that caches records in levelMovesAllGame. LoadLevelsGameServer either asks the web service for
 * the game's JSON, which comes back through Request and is saved under persistentDataPath, or goes
 * straight to LoadData. LoadData parses that file into the cache and then notifies the stored
 * listener. LevelMoves filters the cache and parses the file itself when the cache yields nothing
 * for the requested levels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// One question record holds its text, answers, the indices and counters of correct answers, a
/// type, its level (-1 when not given) and audio ids.
/// </summary>
public class JugadaRespuestasGeneral
{
	public int id;
	public string pregunta;
	public List<object> respuestas;
	public List<int> indicerespuestacorrecta;
	public List<int> contadorrespuestacorrecta;
	public int tipo = 0, level = -1;

	public List<int> respuestasaudios;
	public int preguntaaudio;
	
	public JugadaRespuestasGeneral(int idJugada, string pregunta, List<object> respuestas, List<int> indicerespuestacorrecta, List<int> contadorrespuestacorrecta, int tipo, List<int> respuestasaudios, int preguntaaudio, int level = -1)
	{
		this.id = idJugada;
		this.pregunta = pregunta;
		this.respuestas = respuestas;
		this.indicerespuestacorrecta = indicerespuestacorrecta;
		this.contadorrespuestacorrecta = contadorrespuestacorrecta;
		this.tipo = tipo;
		this.level = level;

		this.respuestasaudios = respuestasaudios;
		this.preguntaaudio = preguntaaudio;
	}

	/// <summary>
	/// Builds a debug string of the id and the three lists, with each item followed by '-'. Answers
	/// are enumerated as strings.
	/// </summary>
	public override string ToString ()
	{
		string resul = "Id = " + id;
		resul += "- Respuestas = {";
		foreach(string res in this.respuestas){
			resul += res.ToString() + "-";
		}
		resul += " }";
		
		resul += "- indicerespuestacorrecta = { ";
		foreach(int res in this.indicerespuestacorrecta){
			resul += res+"-";
		}
		resul += " }";
		
		resul += "- contadorrespuestacorrecta = { ";
		foreach(int res in this.contadorrespuestacorrecta){
			resul += res+"-";
		}
		resul += " }";
		return resul;
	}
}


public class JugadasLevelsGeneral : WebServiceInterface
{
	List<JugadaRespuestasGeneral> levelMovesAllGame = new List<JugadaRespuestasGeneral>();
	
	private static JugadasLevelsGeneral instance;
	public static JugadasLevelsGeneral getInstance()
	{
		if( instance == null )
			instance = new JugadasLevelsGeneral();
		return instance;
	}

	/// <summary>
	/// Swaps the static instance for an empty one, so the next getInstance has an empty cache.
	/// References taken earlier still point to the old object.
	/// </summary>
	public void ResetJugadasLevel(){		
		instance = new JugadasLevelsGeneral();
	}

	public List<JugadaRespuestasGeneral> LevelMoves(int[] level, int idQuestion = -1, bool forceLoadLocal = false){
		// The file name used below is this selected game's Configtitle, so a game is looked up
		// from the active scene if none is set.
		if (GamesManager.getInstance().myGameSelect == null || GamesManager.getInstance().myGameSelect.Configtitle == null){
			GamesManager.getInstance().myGameSelect = GamesManager.getInstance().GetInfoGameScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
		List<JugadaRespuestasGeneral> levelMovesAux = new List<JugadaRespuestasGeneral>();
		if(SystemConfig.getInstance().ModeDebug){
			Debug.Log ("carga el fichero " + GamesManager.getInstance().myGameSelect.Configtitle + " " + idQuestion + " " + forceLoadLocal + " " + levelMovesAllGame.Count);
		}
		// Keeps cached records whose level is in the array. With forceLoadLocal, or when nothing
		// matches (for example level 6, since LoadData caches only levels 1 to 5), the list stays
		// empty and the file is parsed below.
		if (!forceLoadLocal && levelMovesAllGame.Count != 0) {
			for (int i = 0; i < levelMovesAllGame.Count; i++) {

				if(Array.IndexOf(level, levelMovesAllGame[i].level) != -1){
					levelMovesAux.Add (levelMovesAllGame[i]);
				}
			}
		}
		if(levelMovesAux.Count == 0){
			// Seeds the persistent file from Resources/DataGames if it is missing, then parses
			// only the requested levels without storing them in the cache.
			CopyDataGames (GamesManager.getInstance().myGameSelect.Configtitle);

			string jsonString = LoadDataGames(GamesManager.getInstance().myGameSelect.Configtitle);
			Boomlagoon.JSON.JSONArray jsonArr = Boomlagoon.JSON.JSONArray.Parse (jsonString);
			levelMovesAux = JsonParserCustom.getInstance().ParserMovesGame(jsonArr, level);
		}
		// Narrows the list to the record with this id. If the match is at index 3 of 10, the list
		// shrinks to Count 1 and the loop ends. If no id matches, the whole list is returned.
		if (idQuestion != -1) {
			for(int i =0; i<levelMovesAux.Count; i++){
				if(levelMovesAux[i].id == idQuestion){
					JugadaRespuestasGeneral jrg = levelMovesAux[i];
					levelMovesAux.Clear();
					levelMovesAux.Add(jrg);
				}
			}
		}
		return levelMovesAux;
	}

	JugadasLevelsGeneralInterface jugadasLevelsGeneralInterface;
	ObjectJuego myGameSelect;
	public void LoadLevelsGameServer(ObjectJuego myGameSelectAux, JugadasLevelsGeneralInterface jugadasLevelsGeneralInterfaceAux){
		this.myGameSelect = myGameSelectAux;
		this.jugadasLevelsGeneralInterface = jugadasLevelsGeneralInterfaceAux;
		string objIDiomaActual = "es_ES";
		objIDiomaActual = SystemConfig.getInstance().actualLanguage.iso;
		// On the server path, the reply arrives in Request with operation 30.
		if (!SystemConfig.getInstance().LoadBundlesLocal) {
			
			WebServiceController.getInstance().GetMovesGame (myGameSelect.Configtitle, objIDiomaActual, this);
		} else {
			this.LoadData ();
		}
	}
	
	void LoadData(){
		if(SystemConfig.getInstance().ModeDebug){
			Debug.Log("LoadData " + GamesManager.getInstance().myGameSelect.Configtitle + " " + levelMovesAllGame.Count);
		}
		// Until the delegate below refills the cache, it stays empty, so LevelMoves falls back to
		// reading the file.
		levelMovesAllGame.Clear();

		string path = Path.Combine(Application.persistentDataPath, GamesManager.getInstance().myGameSelect.Configtitle + ".txt"); 
		if(!File.Exists(path)){
			TextAsset txtAsset  = (TextAsset)Resources.Load("DataGames/" + GamesManager.getInstance().myGameSelect.Configtitle, typeof(TextAsset)); 
			File.WriteAllText(path, txtAsset.text);
		}

		// The first delegate reads the file and replaces the cache with levels 1 to 5. The second
		// delegate tells the listener that loading has finished.
		ThreadController.getInstance().ExecuteThread(() =>
		{
			StreamReader punteroLecturaFichero = new StreamReader(path);
			string jsonString = punteroLecturaFichero.ReadToEnd();
			punteroLecturaFichero.Close();
			Boomlagoon.JSON.JSONArray jsonArr = Boomlagoon.JSON.JSONArray.Parse (jsonString);
			levelMovesAllGame = JsonParserCustom.getInstance().ParserMovesGame(jsonArr, new int[]{1,2,3,4,5});
			
			return null;
		},
		(List<object> resultThread) =>
		{
			if (this.jugadasLevelsGeneralInterface != null){
				this.jugadasLevelsGeneralInterface.FinishLoadJugadasLevels();
			}
		});
	}

	//Metodo que guarda en un fichero los texto de los juegos
	void SaveDataGames(string fileName, string data){
		string path = Path.Combine(Application.persistentDataPath, fileName + ".txt"); 
		
		// Overwrites any existing file, and WriteLine adds a trailing newline after the data.
		StreamWriter punteroEscrituraFichero = new StreamWriter(path);
		punteroEscrituraFichero.WriteLine(data);
		punteroEscrituraFichero.Flush();
		punteroEscrituraFichero.Close();
	}

	//Metodo que carga los texto de los juegos desde un fichero
	string LoadDataGames(string fileName){
		string path = Path.Combine(Application.persistentDataPath, fileName + ".txt"); 
		if(!File.Exists(path)){
			TextAsset txtAsset  = (TextAsset)Resources.Load("DataGames/" + fileName , typeof(TextAsset)); 
			File.WriteAllText(path, txtAsset.text);
		}
		
		StreamReader punteroLecturaFichero = new StreamReader(path);
		string jsonString = punteroLecturaFichero.ReadToEnd();
		punteroLecturaFichero.Close();
		return jsonString;
	}

	void CopyDataGames(string fileName){
		string path = Path.Combine(Application.persistentDataPath, fileName + ".txt"); 
		if(!File.Exists(path)){
			// The resource is picked by the selected game's Configtitle while the destination uses
			// fileName. LevelMoves passes that same title, so both agree.
			TextAsset txtAsset  = (TextAsset)Resources.Load("DataGames/" + GamesManager.getInstance().myGameSelect.Configtitle , typeof(TextAsset)); 
			File.WriteAllText(path, txtAsset.text);
		}
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode)
	{
		if(SystemConfig.getInstance().ModeDebug){
			Debug.Log("Request  " + HTTP_StatusCode);
		}
		switch(operation)
		{
		
		// On 200 the body is saved under the game stored by LoadLevelsGameServer and then
		// reloaded. On any other status the listener is still notified and the cache is left
		// unchanged.
		case 30:
			if(HTTP_StatusCode == 200){
				string jsonString = (string) myobject;
				SaveDataGames(myGameSelect.Configtitle, jsonString);
				LoadData();				
			}else{
				if (this.jugadasLevelsGeneralInterface != null){
					this.jugadasLevelsGeneralInterface.FinishLoadJugadasLevels();
				}
			}
			break;
		}
	}

	//Metodo que sirve para saber si la jugadaobjetivo pertenece a alguna de las jugadas de un nivel
	public bool belongToJugadasLevel (JugadaRespuestasGeneral jugadaObjetivo, int level){
		// May parse the file through LevelMoves, and matches by id only.
		List<JugadaRespuestasGeneral> movesLevel = LevelMoves (new int[]{level});
		foreach (JugadaRespuestasGeneral jugada in movesLevel) {
			if (jugada.id == jugadaObjetivo.id){
				return true;
			}
		}
		return false;
	}
}
