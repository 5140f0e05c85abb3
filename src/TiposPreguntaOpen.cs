/// <summary>
/// Question types of Ingles2b, as the tipo of each move in its data file: maths to English,
/// English to maths, English to words and a numeric story whose gap is filled when answered.
/// </summary>
public enum TiposPreguntaOpen {TradMatematicaAIngles = 1, TradInglesAMatematica, TradInglesAPalabras, RelatoNumericoIngles}
