using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The catalogue of the games and the game, subject and course chosen in the menus. The catalogue
/// is Resources/Games.txt, a line a game: id;Configtitle;Configscenegame;subject;course;NameFreemium;
/// NameFreemiumEn;IconFreemium, with the subject as numbered in Asignaturas and the course as in Cursos.
/// </summary>
public class GamesManager
{
	// Subjects as the games, the store (LlegoBool.Subject) and the subject logos (1-based) number them.
	public enum Asignaturas
	{
		Todos = 0,
		Ingles = 1,
		Lengua = 2,
		Matematicas = 3,
		Science = 4
	}

	// School years of primary, numbered 1 to 6 as the course of each game.
	public enum Cursos
	{
		Primaria1 = 1,
		Primaria2 = 2,
		Primaria3 = 3,
		Primaria4 = 4,
		Primaria5 = 5,
		Primaria6 = 6
	}

	private static GamesManager instance;

	//**********
	// ATTRIBUTES
	//**********
	public List<ObjectJuego> myListSystemGames = new List<ObjectJuego>();
	// Games of the chosen subject and course, as GetGamesSubject() leaves them for the games panel.
	public List<ObjectJuego> myListGamesSubject = new List<ObjectJuego>();
	public ObjectJuego myGameSelect = new ObjectJuego();
	// A one-subject, one-course build (GamesPPD) starts on the subject and course set in SystemConfig.
	private int subjectSelect = (int)SystemConfig.getInstance().subjectSelectedPPD;
	private int courseSelect = (int)SystemConfig.getInstance().courseSelectedPPD;

	public static GamesManager getInstance()
	{
		if (instance == null)
		{
			instance = new GamesManager();
		}
		return instance;
	}

	//**********
	// GETTER AND SETTER
	//**********
	public int SubjectSelect
	{
		get { return subjectSelect; }
		set { subjectSelect = value; }
	}

	public int CourseSelect
	{
		get { return courseSelect; }
		set { courseSelect = value; }
	}

	//**********
	// METHODS
	//**********
	/// <summary>
	/// Reads the catalogue again, so every game starts at level 1 with no stars.
	/// </summary>
	public void LoadMyListSystemGames()
	{
		myListSystemGames = new List<ObjectJuego>();
		TextAsset catalogue = (TextAsset)Resources.Load("Games", typeof(TextAsset));
		foreach (string line in catalogue.text.Split('\n'))
		{
			string[] fields = line.Trim().Split(';');
			if (fields.Length < 8)
				continue;
			ObjectJuego game = new ObjectJuego();
			game.Configgameid = int.Parse(fields[0]);
			game.Configtitle = fields[1];
			game.Configscenegame = fields[2];
			game.Configsubject = int.Parse(fields[3]);
			game.Configcourse = int.Parse(fields[4]);
			game.Configcoursetitle = game.Configcourse + "º Primaria";
			game.NameFreemium = fields[5];
			game.NameFreemiumEn = fields[6];
			game.IconFreemium = fields[7];
			myListSystemGames.Add(game);
		}
	}

	// The game with this slug (Configtitle); null when the catalogue has none.
	public ObjectJuego GetInfoGame(string slug)
	{
		return myListSystemGames.Find(x => x.Configtitle == slug);
	}

	// The game played in this scene; null when the catalogue has none.
	public ObjectJuego GetInfoGameScene(string scene)
	{
		return myListSystemGames.Find(x => x.Configscenegame == scene);
	}

	// Games of the chosen subject (SubjectSelect) in the chosen course (CourseSelect).
	public List<ObjectJuego> GetGamesSubject()
	{
		myListGamesSubject = myListSystemGames.FindAll(x => x.Configsubject == subjectSelect && x.Configcourse == courseSelect);
		return myListGamesSubject;
	}

	// Games of a subject in every course; Todos gives the whole catalogue.
	public List<ObjectJuego> GetGamesSubject(Asignaturas subject)
	{
		return myListSystemGames.FindAll(x => subject == Asignaturas.Todos || x.Configsubject == (int)subject);
	}

	public string GetSubjectSystem(int subject)
	{
		return LTController.getInstance().getText("infoSubject" + subject);
	}

	// As the language chosen names a course, e.g. "4º Primaria".
	public string GetCourseSystem(int course)
	{
		return LTController.getInstance().getText(course + "primaria");
	}
}
