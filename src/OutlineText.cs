/// <summary>
/// Outline around a TextMesh, made of eight shifted copies behind it; the games add it under this
/// name. Its work is OutlineTextMatematicas5c's.
/// </summary>
public class OutlineText : OutlineTextMatematicas5c {
}
