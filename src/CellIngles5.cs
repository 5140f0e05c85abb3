/*
 * Holds one cell's state as three settable values: a game-object position index, a cross flag, and
 * an answer index that stays -1 until assigned.
 */
using UnityEngine;

public class CellIngles5
{
	int indexGameObjectPosition;
	bool cross;
	int answerindex = -1;
	public CellIngles5 ()
	{
	}

	public int Answerindex {
		get {
			return answerindex;
		}
		set {
			answerindex = value;
		}
	}

	public int IndexGameObjectPosition {
		get {
			return indexGameObjectPosition;
		}
		set {
			indexGameObjectPosition = value;
		}
	}

	public bool Cross {
		get {
			return cross;
		}
		set {
			cross = value;
		}
	}
}
