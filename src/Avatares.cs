using System.Collections.Generic;

/// <summary>
/// The avatars a profile can choose and the one chosen on the profile screen. Avatar n has id n
/// and its picture at Resources "uploads/avatares/n", the path the platform stores for it.
/// </summary>
public class Avatares
{
	//**********
	// ATTRIBUTES
	//**********
	public const int totalAvatares = 10;
	public static List<ObjectAvatar> ListAvataresAll = new List<ObjectAvatar> ();
	private static Avatares avatares;
	private int indexAvatarEnanoActual;

	static Avatares () {
		for (int i = 0; i < totalAvatares; i++) {
			ObjectAvatar avatar = new ObjectAvatar ();
			avatar.Avatarid = i;
			avatar.Avatarurl = "uploads/avatares/" + i;
			ListAvataresAll.Add (avatar);
		}
	}

	public static Avatares getInstance () {
		if (avatares == null) {
			avatares = new Avatares ();
		}
		return avatares;
	}

	//**********
	// GETTER AND SETTER
	//**********
	public int IndexAvatarEnanoActual {
		get { return indexAvatarEnanoActual; }
		set { indexAvatarEnanoActual = value; }
	}

	/// <summary>
	/// Points the index at the profile's avatar; a null profile, or an avatar not in the list,
	/// points it at the first one.
	/// </summary>
	public int GetIndexActualAvatarUser (Enano enano) {
		indexAvatarEnanoActual = enano == null ? -1 : ListAvataresAll.FindIndex (a => a.Avatarid == enano.Avatarid);
		if (indexAvatarEnanoActual < 0) {
			indexAvatarEnanoActual = 0;
		}
		return indexAvatarEnanoActual;
	}

	public ObjectAvatar GetSelectAvataresUnlockNext () {
		indexAvatarEnanoActual++;
		return ListAvataresAll [indexAvatarEnanoActual];
	}

	public ObjectAvatar GetSelectAvataresUnlockPrevious () {
		indexAvatarEnanoActual--;
		return ListAvataresAll [indexAvatarEnanoActual];
	}
}
