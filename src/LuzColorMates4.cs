/// <summary>
/// Colour the blinking light of a cable board takes: green for a right cable, red for a wrong one.
/// </summary>
public enum LuzColorMates4 {Verde, Roja}
