using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Configuration and display data for one game as served by the platform, including ad IDs and
/// store data.
/// </summary>
public class ObjectJuego
{
	 public ObjectJuego()
	{
	}
	 
	//**********
	// ATTRIBUTES
	//**********

	// nombre
	private string nombre;
	
	// descripcion
	private string descripcion;
	
	// juego (url)
	private string juegourl;
	
	// icono (url)
	private string iconourl;
	/// <summary>
	/// Loaded icon texture, kept apart from its URL; null until assigned.
	/// </summary>
	private Texture2D iconoTexture2d;
	
	// configuraciones
	private string configtitle;

	// configuraciones de escena del juego
	private string configscenegame;
	// configuraciones bienvenida
	private string configtitleWelcome;
	
	// asignatura a la que esta asociado el juego
	private int configsubject;
	
	// curso al que esta asociado el juego
	private int configcourse;
	
	// id del juego
	private int configgameid;
	
	// dificultad del juego
	private float configgameDifficulty;
	
	// titulo del curso
	private string configcoursetitle;
	
	private int configimagebackgroundlevel;
	
	/// <summary>
	/// Levels start at 1 and the default top is 4, matching Enano.LevelUp's cap of 4.
	/// </summary>
	private int configgamelevel = 1; 
	
	private int configMaxgamelevel = 4; 
	
	private string nameFreemium;
	/// <summary>
	/// Empty by default, unlike the other freemium strings which start as null.
	/// </summary>
	private string nameFreemiumEn = string.Empty;
	
	private string iconFreemium;
	
	private string idBannerAdmobFreemiumAndroid;
	private string idIntersticialAdmobFreemiumAndroid;
	
	private string idBannerAdmobFreemiumIos;
	private string idIntersticialAdmobFreemiumIos;

	/// <summary>
	/// Starts as an empty list, never null unless replaced through the setter.
	/// </summary>
	private List<int> myListTypeStars = new List<int> ();
	
	/**
	 * Ocultar o mostrar el juego en mantenimiento
	 */
	private bool isMaintenance;
	
	/**
	 * Para validación de los id de compra en appstore.
	 */
	private string idAppleStore;
	
	/**
	 * Obtener el identificador del juego en ApplesTore
	 */
	public string IdAppleStore
	{
		get { return idAppleStore; }
		set { idAppleStore = value; }
	}

	public List<int> MyListTypeStars
	{
		get { return myListTypeStars; }
		set { myListTypeStars = value; }
	}

	/**
	 * Ocultar o mostrar el juego en mantenimiento
	 */
	public bool IsMaintenance
	{
		get { return isMaintenance; }
		set { isMaintenance = value; }
	}

	
	/**
	 * Gets and sets the  appName to name the freemium game
	 */
	public string NameFreemium
	{
		get { return nameFreemium; }
		set { nameFreemium = value; }
	}
	
	public string NameFreemiumEn
	{
		get { return nameFreemiumEn; }
		set { nameFreemiumEn = value; }
	}
	
	
	/**
	 * Gets and sets the  idBannerAdmobFreemiumAndroid to name the freemium game
	 */
	public string IdBannerAdmobFreemiumAndroid
	{
		get { return idBannerAdmobFreemiumAndroid; }
		set { idBannerAdmobFreemiumAndroid = value; }
	}
	/**
	 * Gets and sets the  idIntersticialAdmobFreemiumAndroid to name the freemium game
	 */
	public string IdIntersticialAdmobFreemiumAndroid
	{
		get { return idIntersticialAdmobFreemiumAndroid; }
		set { idIntersticialAdmobFreemiumAndroid = value; }
	}
	
	/**
	 * Gets and sets the  idBannerAdmobFreemiumIos to name the freemium game
	 */
	public string IdBannerAdmobFreemiumIos
	{
		get { return idBannerAdmobFreemiumIos; }
		set { idBannerAdmobFreemiumIos = value; }
	}
	
	/**
	 * Gets and sets the  idIntersticialAdmobFreemiumIos to name the freemium game
	 */
	public string IdIntersticialAdmobFreemiumIos
	{
		get { return idIntersticialAdmobFreemiumIos; }
		set { idIntersticialAdmobFreemiumIos = value; }
	}
	
	/**
	 * Gets and sets the icontFreemium to show in ad freemium game
	 */
	public string IconFreemium
	{
		get { return iconFreemium; }
		set { iconFreemium = value; }
	}
	
	/**
	 * Maximum level of the game
	 */
	public int ConfigMaxgamelevel
	{
		get { return configMaxgamelevel; }
		set { configMaxgamelevel = value; }
	}
	
	
	//**********
	// GETTER AND SETTER
	//**********
	public int Configimagebackgroundlevel
	{
		get { return configimagebackgroundlevel; }
		set { configimagebackgroundlevel = value; }
	}
	
	public string Configcoursetitle
	{
		get { return configcoursetitle; }
		set { configcoursetitle = value; }
	}
	
	/**
	 * Nivel al que se está jugando
	 */
	public int Configgamelevel
	{
		get { return configgamelevel; }
		set { configgamelevel = value; }
	}

	/**
	 * Es la dificultad que indica el juego
	 */
	public float ConfiggameDifficulty
	{
		get { return configgameDifficulty; }
		set { configgameDifficulty = value; }
	}

	/**
	 * Es el id del juego, las configuraciones
	 */
	public int Configgameid
	{
		get { return configgameid; }
		set { configgameid = value; }
	}
	public int Configsubject
	{
		get { return configsubject; }
		set { configsubject = value; }
	}
	
	public int Configcourse
	{
		get { return configcourse; }
		set { configcourse = value; }
	}
	

	
	/**
	 * Título del Juego
	 */
	public string Configtitle
	{
		// StartMetrics copies this value into Partida.Juego, so it acts as the game key in
		// recorded metrics.
		get { return configtitle; }
		set { configtitle = value; }
	}
	
	/**
	 * Titulo de la escena del juego
	 */
	public string Configscenegame
	{
		get { return configscenegame; }
		set { configscenegame = value; }
	}

	/**
	 * Titulo de bienvenida
	 */
	public string ConfigtitleWelcome
	{
		get { return configtitleWelcome; }
		set { configtitleWelcome = value; }
	}
	
	
	/**
	 * Ruta del juego en Unity (url)
	 */
	public string Juegourl
	{
		get { return juegourl; }
		set { juegourl = value; }
	}
	
	/**
	 * Ruta del icono HTTP 
	 */
	public string Iconourl
	{
		get { return iconourl; }
		set { iconourl = value; }
	}
	
	public Texture2D IconoTexture2d
	{
		get { return iconoTexture2d; }
		set { iconoTexture2d = value; }
	}
	
	/**
	 * Nombre del juego
	 */
	public string Nombre
	{
		get { return nombre; }
		set { nombre = value; }
	}
	
	/**
	 * Descripcion del juego
	 */
	public string Descripcion
	{
		get { return descripcion; }
		set { descripcion = value; }
	}

}
