using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out the pieces of one exercise of the robot game: the answer chips on the blackboard, the
/// answer chips beside the holes of a cable board, or the cables to drag. The pieces it makes are
/// stored in the array the level passes, so the level can lock and clear them.
/// </summary>
public class WordPositionMates4 : MonoBehaviour {

	// Distance between the centres of two pieces of a row; the level may change it.
	public float FinalDistancePosDependOfSize = 1.2f;

	/// <summary>
	/// Answer chips on the blackboard, in shuffled order, in rows of itemsPerRow centred on center.
	/// Each chip takes the size its text needs and pops in to finalScale.
	/// </summary>
	public void OrderItems(int total, GameObject[] items, int itemsPerRow, int maxLength, GameObject smallChip, GameObject bigChip, GameObject bigBigChip, GameObject bigMediumChip, Vector2 center, GameObject blackboard, List<Answer> answers, Vector3 finalScale, Level1Mates4 lvl)
	{
		answers = UtilsCustom.getInstance().RandomOrderAnswerList(answers);
		int rows = (total + itemsPerRow - 1) / itemsPerRow;
		for (int i = 0; i < total && i < answers.Count; i++) {
			int row = i / itemsPerRow;
			int inRow = Mathf.Min(itemsPerRow, total - row * itemsPerRow);
			// Each row is centred: with 3 pieces the middle one sits on center.x.
			Vector3 position = new Vector3(center.x + ((i % itemsPerRow) - (inRow - 1) * 0.5f) * FinalDistancePosDependOfSize, center.y + ((rows - 1) * 0.5f - row) * FinalDistancePosDependOfSize, 0);
			items[i] = NewPiece(ChipFor(answers[i], maxLength, smallChip, bigChip, bigBigChip, bigMediumChip), blackboard, position, answers[i], maxLength, finalScale, lvl);
		}
	}

	/// <summary>
	/// Cable exercise: one answer chip beside each "Trigger" of the board, in the shuffled order of
	/// answers. The cable hole of that trigger is told which answer sits there (one-based), and the
	/// chips stay on the board (where they cannot be picked), so they leave with it.
	/// </summary>
	public void OrderItems2(int total, GameObject[] items, int itemsPerRow, int maxLength, GameObject smallChip, GameObject bigChip, GameObject bigBigChip, GameObject bigMediumChip, List<Answer> answers, Vector3 finalScale, GameObject board, Level1Mates4 lvl)
	{
		int i = 0;
		foreach (Transform trigger in board.transform) {
			if (i >= total || i >= answers.Count) break;
			if (!trigger.name.StartsWith("Trigger")) continue;
			items[i] = NewPiece(ChipFor(answers[i], maxLength, smallChip, bigChip, bigBigChip, bigMediumChip), trigger.gameObject, trigger.position, answers[i], maxLength, finalScale, lvl);
			foreach (BoardCablesControllerMates4 hole in trigger.GetComponentsInChildren<BoardCablesControllerMates4>()) {
				hole.CorrectAnswer = answers[i].getAnswerIndex() + 1;
			}
			i++;
		}
	}

	/// <summary>
	/// Cable exercise: one cable per answer on the blackboard, around center. Cables from a previous
	/// call that were not plugged in (still on the blackboard) are removed first. A cable is named
	/// "Cable[index]", so the board tells it from its own cable holes.
	/// </summary>
	public void OrderItems3(int total, GameObject[] items, GameObject cable1, GameObject cable2, Vector2 center, GameObject blackboard, List<Answer> answers, Vector3 finalScale, List<int> correctIndexes, Level1Mates4 lvl)
	{
		for (int i = 0; i < items.Length; i++) {
			if (items[i] != null && items[i].transform.parent == blackboard.transform) {
				Destroy(items[i]);
				items[i] = null;
			}
		}
		int count = Mathf.Min(total, answers.Count);
		for (int i = 0; i < count; i++) {
			Vector3 position = new Vector3(center.x + (i - (count - 1) * 0.5f) * FinalDistancePosDependOfSize, center.y, 0);
			GameObject cable = NewPiece((i % 2 == 0) ? cable1 : cable2, blackboard, position, answers[i], 0, finalScale, lvl);
			cable.name = "Cable[" + answers[i].getAnswerIndex() + "]";
			items[i] = cable;
		}
	}

	// Up to 6 characters fit the small chip (and the small hole); longer texts take bigger chips.
	GameObject ChipFor(Answer answer, int maxLength, GameObject smallChip, GameObject bigChip, GameObject bigBigChip, GameObject bigMediumChip)
	{
		int length = answer.getAnswer().Length;
		if (length <= 6) return smallChip;
		if (length <= maxLength) return bigChip;
		if (length <= maxLength * 2) return bigMediumChip;
		return bigBigChip;
	}

	GameObject NewPiece(GameObject prefab, GameObject parent, Vector3 position, Answer answer, int maxLength, Vector3 finalScale, Level1Mates4 lvl)
	{
		GameObject piece = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(prefab, parent, position);
		piece.GetComponent<ItemControllerMates4>().lvl1 = lvl;
		piece.GetComponent<AnswerControllerMates4>().answerindex = answer.getAnswerIndex();
		piece.GetComponent<AnswerControllerMates4>().big = answer.getAnswer().Length > 6;
		TextMesh text = piece.GetComponentInChildren<TextMesh>();
		if (text != null) {
			text.text = (maxLength > 0) ? UtilsCustom.getInstance().ResolveTextSize(answer.getAnswer(), maxLength) : answer.getAnswer();
		}
		piece.transform.localScale = Vector3.zero;
		LeanTween.scale(piece, finalScale, 0.5f).setEase(LeanTweenType.easeOutBack);
		return piece;
	}
}
