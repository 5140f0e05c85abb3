/*
 * Holds one achievement's data: name, game, slug, description, image address, whether it was
 * earned, and a texture for its image.
 */
using UnityEngine;

public class ObjectLogro
{
	 public ObjectLogro()
	{
	}
	 
	//**********
	// ATTRIBUTES
	//**********

	// nombre
	private string nombre;
	
	private string juego;
	
	// descripcion
	private string descripcion;
	
	// logro (url)
	private string logrourl;
	
	private string slug;
	
	// Conseguido?
	private bool conseguido;
	
	/// <summary>
	/// Kept apart from logrourl. Nothing here loads it, so it stays null until other code assigns
	/// it.
	/// </summary>
	private Texture2D logroTexture2d;
	
	
	
	//**********
	// GETTER AND SETTER
	//**********
	
	public Texture2D LogroTexture2d
	{
		get { return logroTexture2d; }
		set { logroTexture2d = value; }
	}
	
	public string Nombre
	{
		get { return nombre; }
		set { nombre = value; }
	}
	
	public string Slug
	{
		get { return slug; }
		set { slug = value; }
	}
	
	public string Juego
	{
		get { return juego; }
		set { juego = value; }
	}
	
	/**
	 * Descripcion del logro
	 */
	public string Descripcion
	{
		get { return descripcion; }
		set { descripcion = value; }
	}

	/**
	 * Ruta del logro (url)
	 */
	public string Logrourl
	{
		get { return logrourl; }
		set { logrourl = value; }
	}
	
	/**
	 * Conseguido
	 */
	public bool Conseguido
	{
		// Reads false until set, because bool fields default to false.
		get { return conseguido; }
		set { conseguido = value; }
	}
}
