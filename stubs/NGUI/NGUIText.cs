// Stands in for the NGUI toolkit's NGUIText: the text layout shared by labels. A label loads its
// settings into the static fields (UILabel.UpdateNGUIText), then WrapText, CalculatePrintedSize and
// PrintCaretAndSelection lay text out with them. There are no font files here, so every font is
// fixed-width: an ASCII character advances fontSize/2 and any wider character fontSize; a line is
// fontSize high plus spacingY. With encoding on, markup such as [ff0000], [-] and [b] takes no room.
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public static int fontSize = 16;
    public static float rectWidth = 1000000f;
    public static float rectHeight = 1000000f;
    /// <summary>Most lines that wrapping may produce; 0 means no limit.</summary>
    public static int maxLines = 0;
    public static float spacingX = 0f;
    public static float spacingY = 0f;
    public static bool encoding = true;
    /// <summary>Height of one line, worked out by Update.</summary>
    public static float finalLineHeight = 16f;

    /// <summary>Works out the values that follow from the settings.</summary>
    public static void Update(bool request)
    {
        finalLineHeight = fontSize + spacingY;
    }

    public static float GetGlyphWidth(char ch)
    {
        return ch < 0x80 ? fontSize * 0.5f : fontSize;
    }

    static bool IsHex(char c)
    {
        return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
    }

    static bool IsHexRun(string text, int from, int count)
    {
        for (int i = from; i < from + count; ++i)
        {
            if (!IsHex(text[i])) return false;
        }
        return true;
    }

    /// <summary>When a markup symbol starts at index, moves index past it and returns true.</summary>
    public static bool ParseSymbol(string text, ref int index)
    {
        int length = text.Length;
        if (index + 2 >= length || text[index] != '[') return false;
        int close = text.IndexOf(']', index + 1);
        if (close < 0) return false;
        string sym = text.Substring(index + 1, close - index - 1);
        bool ok;
        switch (sym)
        {
            case "-":
            case "b": case "i": case "u": case "s": case "c":
            case "/b": case "/i": case "/u": case "/s": case "/c":
            case "sub": case "sup": case "/sub": case "/sup":
            case "/url":
                ok = true;
                break;
            default:
                ok = sym.StartsWith("url=")
                    || ((sym.Length == 6 || sym.Length == 8) && IsHexRun(sym, 0, sym.Length));
                break;
        }
        if (ok) index = close + 1;
        return ok;
    }

    /// <summary>The text without its markup symbols.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int next = i;
            if (text[i] == '[' && ParseSymbol(text, ref next))
            {
                i = next;
                continue;
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    /// <summary>Width of the printed characters of text[from, to).</summary>
    static float MeasureRun(string text, int from, int to)
    {
        float x = 0f;
        int glyphs = 0;
        for (int i = from; i < to; )
        {
            int next = i;
            if (encoding && text[i] == '[' && ParseSymbol(text, ref next) && next <= to)
            {
                i = next;
                continue;
            }
            x += GetGlyphWidth(text[i]) + spacingX;
            ++glyphs;
            ++i;
        }
        return glyphs > 0 ? x - spacingX : 0f;
    }

    /// <summary>Size of the already wrapped text: widest line by number of lines.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        string[] lines = text.Split('\n');
        float x = 0f;
        foreach (string line in lines) x = Mathf.Max(x, MeasureRun(line, 0, line.Length));
        return new Vector2(x, lines.Length * finalLineHeight - spacingY);
    }

    /// <summary>Breaks text into lines no wider than rectWidth, at a space (which is dropped) or
    /// before a wide character, or inside a word too long for a line. Stops at the number of lines
    /// that rectHeight and maxLines allow; returns whether the whole text fit.</summary>
    public static bool WrapText(string text, out string finalText)
    {
        finalText = string.Empty;
        if (rectWidth < 1f || rectHeight < 1f || finalLineHeight < 1f) return false;
        if (string.IsNullOrEmpty(text)) return true;

        int maxLineCount = (maxLines > 0) ? maxLines : 1000000;
        maxLineCount = Mathf.FloorToInt(Mathf.Min(maxLineCount, (rectHeight + spacingY) / finalLineHeight) + 0.01f);
        if (maxLineCount == 0) return false;

        StringBuilder sb = new StringBuilder(text.Length + 8);
        int lineCount = 1;
        int lineStart = 0;      // where the current line starts in sb
        int breakAt = -1;       // where the current line may break in sb
        bool breakOnSpace = false;
        float x = 0f;

        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (c == '\n')
            {
                if (lineCount == maxLineCount) { finalText = sb.ToString(); return false; }
                sb.Append('\n');
                ++lineCount;
                lineStart = sb.Length;
                breakAt = -1;
                x = 0f;
                continue;
            }
            int next = i;
            if (encoding && c == '[' && ParseSymbol(text, ref next))
            {
                sb.Append(text, i, next - i);
                i = next - 1;
                continue;
            }

            float w = GetGlyphWidth(c);
            bool wide = c >= 0x80;
            float advance = x > 0f ? spacingX : 0f;
            bool dropped = false;
            while (x > 0f && x + advance + w > rectWidth)
            {
                if (lineCount == maxLineCount) { finalText = sb.ToString(); return false; }
                ++lineCount;
                if (c == ' ')
                {
                    sb.Append('\n');
                    lineStart = sb.Length;
                    x = 0f;
                    dropped = true;
                }
                else if (!wide && breakAt > lineStart)
                {
                    if (breakOnSpace) sb[breakAt] = '\n';
                    else sb.Insert(breakAt, '\n');
                    lineStart = breakAt + 1;
                    string s = sb.ToString();
                    x = MeasureRun(s, lineStart, s.Length);
                }
                else
                {
                    sb.Append('\n');
                    lineStart = sb.Length;
                    x = 0f;
                }
                breakAt = -1;
                advance = x > 0f ? spacingX : 0f;
            }
            if (dropped) continue;
            if (c == ' ' && sb.Length > lineStart)
            {
                breakAt = sb.Length;
                breakOnSpace = true;
            }
            sb.Append(c);
            x += advance + w;
            if (wide)
            {
                breakAt = sb.Length;
                breakOnSpace = false;
            }
        }
        finalText = sb.ToString();
        return true;
    }

    /// <summary>Lays out the (wrapped) text from the top-left corner, y growing downward as
    /// negative values, and adds to caret the four corners of a caret drawn before the character at
    /// end, and to highlight four corners per line of the span from start to end.</summary>
    public static void PrintCaretAndSelection(string text, int start, int end, BetterList<Vector3> caret, BetterList<Vector3> highlight)
    {
        if (string.IsNullOrEmpty(text)) text = " ";
        int caretPos = end;
        if (start > end)
        {
            end = start;
            start = caretPos;
        }

        float fs = fontSize;
        float x = 0f;
        float y = 0f;
        bool caretSet = false;
        float hx0 = -1f;
        float hx1 = 0f;

        for (int i = 0; i < text.Length; ++i)
        {
            if (caret != null && !caretSet && caretPos <= i)
            {
                AddQuad(caret, x - 1f, x + 1f, y, fs);
                caretSet = true;
            }
            char c = text[i];
            if (c == '\n')
            {
                if (highlight != null && hx0 >= 0f) AddQuad(highlight, hx0, hx1, y, fs);
                hx0 = -1f;
                x = 0f;
                y += finalLineHeight;
                continue;
            }
            int next = i;
            if (encoding && c == '[' && ParseSymbol(text, ref next))
            {
                i = next - 1;
                continue;
            }
            float w = GetGlyphWidth(c);
            if (highlight != null && i >= start && i < end)
            {
                if (hx0 < 0f) hx0 = x;
                hx1 = x + w;
            }
            x += w + spacingX;
        }
        if (caret != null && !caretSet) AddQuad(caret, x - 1f, x + 1f, y, fs);
        if (highlight != null && hx0 >= 0f) AddQuad(highlight, hx0, hx1, y, fs);
    }

    static void AddQuad(BetterList<Vector3> list, float x0, float x1, float y, float fs)
    {
        list.Add(new Vector3(x0, -y - fs));
        list.Add(new Vector3(x0, -y));
        list.Add(new Vector3(x1, -y));
        list.Add(new Vector3(x1, -y - fs));
    }
}
