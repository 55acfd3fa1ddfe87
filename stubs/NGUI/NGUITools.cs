// Stands in for the NGUI toolkit's NGUITools: its grab-bag of helpers, here the older entry point
// for stripping markup.
public static class NGUITools
{
    /// <summary>The text without its markup symbols (the same as NGUIText.StripSymbols).</summary>
    public static string StripSymbols(string text) { return NGUIText.StripSymbols(text); }
}
