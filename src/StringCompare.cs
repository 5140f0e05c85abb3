/// <summary>
/// Name comparisons used by the games to tell objects apart (exact, ordinal, as Unity names them).
/// </summary>
public static class StringCompare
{
	public static bool IsEqual(this string text, string other)
	{
		return string.Equals(text, other, System.StringComparison.Ordinal);
	}
}
