/// <summary>
/// Battle between two players: their identities, the game played and both sides' results.
/// </summary>
public class ObjectBattle {

    /**
    * Status of the battle
    */
    public enum StatusBattle
    {
        /// <summary>
        /// A new battle starts as NoBattle, set by the field initialiser below.
        /// </summary>
        NoBattle,
        BattleRejected,
        BattleAccepted,
        BattleFinalized
    }

    public ObjectBattle()
	{
	}
	 
	//id battle
	private int idBattle;
	//Dwarf db id master
	private Enano masterEnano;
	//Dwarf db id
	private Enano rivalEnano;
	//There is the max time of play in this game
	private int timeGameQuestions;
	//Nombre del juego en la plataforma
	private string gameSlug;
	/**
	 * Level played
	 */
	private int gameLevel;
	//Result battle boolean
	private bool resultBattleWinner;
	//Result battle number of answers
	private int resultBattleUserAnswers;
	//Result battle user press enter to the answer
	private int resultBattleUserAnswersCorrect;
	//Result battle user score
	private int resultBattleUserscore;
	//Result battle user timegame
	private int resultBattleUserTimeGame;
	//Result battle rival user
	private int resultBattleRivalUserAnswers;
	//Result battle rival press enter to the answer
	private int resultBattleRivalUserAnswersCorrect;
	//Result battle  rival user score
	private int resultBattleRivalUserscore;
	//Result battle  rival user timegame
	private int resultBattleRivalUserTimeGame;
	//End Date of the battle, to show multiplayer menu
	private string endDate;
    /// <summary>
    /// Public field, not a property, so callers set it directly with no checks.
    /// </summary>
    public  StatusBattle statusBattle = StatusBattle.NoBattle;
    /**
     * EndDate of the battle
     */
    public string EndDate
	{
		get { return endDate; }
		set { endDate = value; }
	}

	/**
	 * Result Battle User Time Game 
	 */
	
	public int ResultBattleUserTimeGame
	{
		// Stored as a whole int, unlike the float times in Partida.
		get { return resultBattleUserTimeGame; }
		set { resultBattleUserTimeGame = value; }
	}

	/**
	 * Result Battle Rival Time Game
	 */
	public int ResultBattleRivalUserTimeGame
	{
		get { return resultBattleRivalUserTimeGame; }
		set { resultBattleRivalUserTimeGame = value; }
	}

	/**
	 * idBattle
	 */
	public int IdBattle
	{
		get { return idBattle; }
		set { idBattle = value; }
	}
	/**
	 * masterEnano
	 */
	public Enano MasterEnano
	{
		// Both players are nullable references and are unset after construction.
		get { return masterEnano; }
		set { masterEnano = value; }
	}
	/**
	 * rivalEnano
	 */
	public Enano RivalEnano
	{
		get { return rivalEnano; }
		set { rivalEnano = value; }
	}
	/**
	 * timeGameQuestions
	 */
	public int TimeGameQuestions
	{
		get { return timeGameQuestions; }
		set { timeGameQuestions = value; }
	}

    /**
	 * gameSlug
	 */
    public string GameSlug{
        get { return gameSlug; }
        set { gameSlug = value; }
    }
    
	/**
	 * gameLevel
	 */
	public int GameLevel
	{
		get { return gameLevel; }
		set { gameLevel = value; }
	}
	/**
	 * resultBattleWinner
	 */
	public bool ResultBattleWinner
	{
		// A single flag for the local user; the rival's outcome is not stored apart from it.
		get { return resultBattleWinner; }
		set { resultBattleWinner = value; }
	}
	/**
	 * resultBattleUserAnswers
	 */
	public int ResultBattleUserAnswers
	{
		get { return resultBattleUserAnswers; }
		set { resultBattleUserAnswers = value; }
	}
	/**
	 * resultBattleUserAnswersCorrect
	 */
	public int ResultBattleUserAnswersCorrect
	{
		get { return resultBattleUserAnswersCorrect; }
		set { resultBattleUserAnswersCorrect = value; }
	}
	/**
	 * resultBattleUserscore
	 */
	public int ResultBattleUserscore
	{
		get { return resultBattleUserscore; }
		set { resultBattleUserscore = value; }
	}
	/**
	 * resultBattleRivalUserAnswers
	 */
	public int ResultBattleRivalUserAnswers
	{
		get { return resultBattleRivalUserAnswers; }
		set { resultBattleRivalUserAnswers = value; }
	}
	/**
	 * resultBattleRivalUserAnswersCorrect
	 */
	public int ResultBattleRivalUserAnswersCorrect
	{
		get { return resultBattleRivalUserAnswersCorrect; }
		set { resultBattleRivalUserAnswersCorrect = value; }
	}
	/**
	 * resultBattleRivalUserscore
	 */
	public int ResultBattleRivalUserscore
	{
		get { return resultBattleRivalUserscore; }
		set { resultBattleRivalUserscore = value; }
	}
}
