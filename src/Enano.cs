/*
 * Holds one dwarf player's profile as mutable properties: names, age, login credentials, school,
 * course, level, score, ranking place and flags, plus lists of pending battles, plays,
 * achievements and games. Other code fills and reads these fields directly. The only behaviour is
 * in LevelUp and ToString. LevelUp moves this dwarf's level forward and also raises the shared
 * level kept in PlayerController's data system. ToString gives a short comma-separated summary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enano : ObjectAvatar
{
    //**********
    // ATTRIBUTES
    //**********
    private string firstName;
    private string lastName;
    private int age;
    /**
     * Avatares desbloqueados
     */
    private int avataresDesbloqueado;
    private int course;
    private int level;
    private int id;
    private int pos;
    private string username;
    private string password;
    private int rankingPosition;
    private int scoreTotal;
    private string school;
    private string mobile;
	/// <summary>
	/// Both flags start false, so a dwarf built by either constructor has neither until code sets
	/// them.
	/// </summary>
	private bool suscription = false;
	private bool trial = false;
    private bool isFather = false;
    private float difficulty = 0;
    /// <summary>
    /// These collections start empty rather than null, so callers can add to them straight after
    /// construction; their setters can still replace them with null.
    /// </summary>
    private List<ObjectBattle> listBattlesPendSend = new List<ObjectBattle>();
    public List<Partida> _metrics = new List<Partida>();
    public List<ObjectLogro> ListLogros = new List<ObjectLogro>();
    public List<ObjectJuego> myListSystemGames = new List<ObjectJuego>();
    /// <summary>
    /// Starts as a fresh ObjectBattle, whose status defaults to NoBattle.
    /// </summary>
    private ObjectBattle currentBattle = new ObjectBattle();

    //**********
    // CONSTRUCTOR
    //**********
    public Enano()
    {
    }

    //f = first name
    //l = last name
    //a = age of the dwarf
    public Enano(string f, string l, int a)
    {
        firstName = f;
        lastName = l;
        age = a;
    }

    //**********
    // GETTERS AND SETTERS
    //**********
    public bool IsFather
    {
        get { return isFather; }
        set { isFather = value; }
    }

    public string Mobile
    {
        get { return mobile; }
        set { mobile = value; }
    }

    public ObjectBattle CurrentBattle
    {
        get { return currentBattle; }
        set { currentBattle = value; }
    }

    public List<ObjectBattle> ListBattlesPendSend
    {
        get { return listBattlesPendSend; }
        set { listBattlesPendSend = value; }
    }

    public bool Suscription
    {
        get { return suscription; }
        set { suscription = value; }
    }

	public bool Trial
	{
		get { return trial; }
		set { trial = value; }
	}

    /**
     *  
     * School
     */
    public string School
    {
        get { return school; }
        set { school = value; }
    }
    /**
     * Password param 
     */
    public string Password
    {
        get { return password; }
        set { password = value; }
    }
    /**
     *  Username
     */
    public string Username
    {
        get { return username; }
        set { username = value; }
    }

    /**
     * Avatares desbloqueados
     */
    public int AvataresDesbloqueado
    {
        get { return avataresDesbloqueado; }
        set { avataresDesbloqueado = value; }
    }

    public override string ToString()
    {
        // Joins id, first name, last name and age with commas: id 7, names A and B, and age 9 give
        // "7, A, B, 9". A null name shows as empty.
        return id + ", " + FirstName + ", " + lastName + ", " + age;
    }
    /**
     * Get the level
     */
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    //**********
    // Get the course
    //**********
    public int Course
    {
        get { return course; }
        set { course = value; }
    }
    //**********
    // Get the Id
    //**********
    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    //**********
    // Get the score
    //**********
    public int ScoreTotal
    {
        get { return scoreTotal; }
        set { scoreTotal = value; }
    }

    //**********
    // Get the ranking position
    //**********
    public int RankingPosition
    {
        get { return rankingPosition; }
        set { rankingPosition = value; }
    }

    //**********
    // Get the first name
    //**********
    public string FirstName
    {
        get { return firstName; }
        set { firstName = value; }
    }


    //**********
    // Get the last name
    //**********
    public string LastName
    {
        get { return lastName; }
        set { lastName = value; }
    }

    //**********
    // Get the age
    //**********
    public int Age
    {
        get { return age; }
        set { age = value; }
    }

    /// <summary>
    /// Advances only when l matches the current level and the level is below 4, so 4 is the
    /// ceiling. Level 2 with l = 2 becomes 3 and returns true; l = 1, or a level already at 4,
    /// returns false and changes nothing.
    /// </summary>
    public bool LevelUp(int l)
    {
        if (level == l && level < 4)
        {
            level = level + 1;
            // Adds one to the shared level rather than copying this one, so the two stay equal
            // only if they already matched.
            PlayerController.getInstance().dataSystem._level = PlayerController.getInstance().dataSystem._level + 1;
            return true;
        }
        return false;
    }
    /**
     * Get position
     */
    public int Pos
    {
        get { return pos; }
        set { pos = value; }
    }

    /**
     * Get difficulty
     */
    public float Difficulty
    {
        get { return difficulty; }
        set { difficulty = value; }
    }
}
