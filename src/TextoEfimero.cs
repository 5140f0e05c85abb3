/// <summary>
/// Floating text that pops in, rises and fades before destroying itself; the games' prefabs hold
/// it under this name. Its work is TextoEfimeroIngles5c's (Inicializar, TextGO).
/// </summary>
public class TextoEfimero : TextoEfimeroIngles5c {
}
