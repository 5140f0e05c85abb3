/// <summary>
/// A card of the Ingles3b board: the data entry it comes from, its text, its audio, the group of cards
/// it matches with and its kind (0 word, 1 day, 2 time, 3 blank).
/// </summary>
public class CardsIngles3b
{
	//**********
	// GETTER AND SETTER
	//**********

	// id of the data entry, -1 for a blank card
	public int IndexCard { get; set; }

	public string QuestionCard { get; set; }

	// text shown on the card
	public string AnswerCard { get; set; }

	// audio id spoken when the card is turned, -1 for none
	public int AudioIndexCard { get; set; }

	// cards of the same group match; -1 for a blank card
	public int GroupCard { get; set; }

	public int TypeCard { get; set; }
}
