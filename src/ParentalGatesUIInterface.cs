/// <summary>
/// Told by ParentalGatesUI how the parental gate ended: 1 and the operation when passed, -1 and -1
/// when closed.
/// </summary>
public interface ParentalGatesUIInterface {
	void RequestParentalGates(object myobject, int operationParentalGates);
}
