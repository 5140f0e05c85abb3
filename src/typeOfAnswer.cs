/// <summary>
/// What a creature of TopitoControllerMatematicas5c holds up: a capacity (litres), a weight (grams) or
/// a distance (metres) object.
/// </summary>
public enum typeOfAnswer {capacity, weight, distance}
