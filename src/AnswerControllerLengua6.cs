/// <summary>
/// Holds the move type of a bug chain part; the same as AnswerControllerLengua4a.
/// </summary>
public class AnswerControllerLengua6 : AnswerControllerLengua4a
{
}
