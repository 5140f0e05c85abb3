using UnityEngine;

/// <summary>
/// An avatar: its id, the Resources path of its picture and the picture once loaded.
/// </summary>
public class ObjectAvatar
{
	//**********
	// ATTRIBUTES
	//**********
	private int avatarid;
	private string avatarurl;
	private Texture2D avatarTexture;

	//**********
	// GETTER AND SETTER
	//**********
	public int Avatarid
	{
		get { return avatarid; }
		set { avatarid = value; }
	}

	public string Avatarurl
	{
		get { return avatarurl; }
		set { avatarurl = value; }
	}

	public Texture2D AvatarTexture
	{
		get { return avatarTexture; }
		set { avatarTexture = value; }
	}
}
