/// <summary>
/// Names for the operation codes that WebServiceController hands back to Request.
/// </summary>
public class LabelOperations
{
	public enum LabelOperation
	{
		OperationPutBattleResult = WebServiceController.SIOperation_PostBattleResult
	}
}
