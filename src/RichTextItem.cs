using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One message of a RichText list, laid out in lines no wider than the width RichText gives.
/// The text is NGUI markup ([rrggbb]...[-] colours) with embedded pieces written
/// #&lt;Name;param&gt;#: each piece is the view UI/RichText/special/Name placed inline, carrying a
/// RichTextParam with its param (for buttons "action|data", see Chat.OnMutualMsgBtnClicked).
/// A line is a row of labels and pieces; it is as tall as the font line or its tallest piece.
/// Text is measured by character: a full-width character (CJK, full-width forms) is fontSize
/// wide, any other fontSize / 2; colour codes take no room.
/// </summary>
public class RichTextItem : MonoBehaviour
{
    public const string SPECIAL_PREFAB_DIR = "UI/RichText/special/";
    private const string SPECIAL_BEGIN = "#<";
    private const string SPECIAL_END = ">#";

    public int id;

    public int fontSize = 22;
    public int spacingY = 6;

    private int height;
    private int lineCount;

    private int width;
    private int x;
    private int lineTop;
    private int lineHeight;
    private int segmentX;
    private StringBuilder segment = new StringBuilder();
    private bool segmentHasText;
    private List<string> openColours = new List<string>();

    public int GetHeight()
    {
        return height;
    }

    /// <summary>
    /// The message as plain chat text: the embedded pieces are left out.
    /// </summary>
    public static string GetRealContent(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        StringBuilder sb = new StringBuilder();
        int pos = 0;
        while (pos < text.Length)
        {
            int begin = text.IndexOf(SPECIAL_BEGIN, pos, System.StringComparison.Ordinal);
            int end = begin < 0 ? -1 : text.IndexOf(SPECIAL_END, begin + SPECIAL_BEGIN.Length, System.StringComparison.Ordinal);
            if (begin < 0 || end < 0)
            {
                sb.Append(text, pos, text.Length - pos);
                break;
            }
            sb.Append(text, pos, begin - pos);
            pos = end + SPECIAL_END.Length;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Lays the text out from the item's top left corner downward, lines at most maxWidth wide.
    /// </summary>
    public void SetText(string text, int maxWidth)
    {
        width = maxWidth;
        x = 0;
        lineTop = 0;
        lineHeight = fontSize + spacingY;
        lineCount = 1;
        segment.Length = 0;
        segmentHasText = false;
        segmentX = 0;
        openColours.Clear();

        int pos = 0;
        while (pos < text.Length)
        {
            int begin = text.IndexOf(SPECIAL_BEGIN, pos, System.StringComparison.Ordinal);
            int end = begin < 0 ? -1 : text.IndexOf(SPECIAL_END, begin + SPECIAL_BEGIN.Length, System.StringComparison.Ordinal);
            if (begin < 0 || end < 0)
            {
                AddPlainText(text.Substring(pos));
                break;
            }
            AddPlainText(text.Substring(pos, begin - pos));
            AddSpecial(text.Substring(begin + SPECIAL_BEGIN.Length, end - begin - SPECIAL_BEGIN.Length));
            pos = end + SPECIAL_END.Length;
        }
        FlushSegment();
        height = lineTop + lineHeight;
    }

    public static int GetCharWidth(char c, int fontSize)
    {
        bool fullWidth = (c >= 0x2E80 && c <= 0x9FFF) || (c >= 0xAC00 && c <= 0xD7AF) ||
                         (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) ||
                         (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6);
        return fullWidth ? fontSize : fontSize / 2;
    }

    private void AddPlainText(string text)
    {
        int i = 0;
        while (i < text.Length)
        {
            int codeLength = GetColourCodeLength(text, i);
            if (codeLength > 0)
            {
                string code = text.Substring(i, codeLength);
                if (code == "[-]")
                {
                    if (openColours.Count > 0)
                    {
                        openColours.RemoveAt(openColours.Count - 1);
                    }
                }
                else
                {
                    openColours.Add(code);
                }
                segment.Append(code);
                i += codeLength;
                continue;
            }

            char c = text[i];
            if (c == '\n')
            {
                NewLine(fontSize + spacingY);
                i++;
                continue;
            }
            int w = GetCharWidth(c, fontSize);
            if (x + w > width && x > 0)
            {
                NewLine(fontSize + spacingY);
            }
            segment.Append(c);
            segmentHasText = true;
            x += w;
            i++;
        }
    }

    /// <summary>
    /// Length of the NGUI colour code at i ([rrggbb] or [-]), 0 when there is none.
    /// </summary>
    private static int GetColourCodeLength(string text, int i)
    {
        if (text[i] != '[')
        {
            return 0;
        }
        if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
        {
            return 3;
        }
        if (i + 7 < text.Length && text[i + 7] == ']')
        {
            for (int k = 1; k <= 6; k++)
            {
                if (!System.Uri.IsHexDigit(text[i + k]))
                {
                    return 0;
                }
            }
            return 8;
        }
        return 0;
    }

    /// <summary>
    /// Places the piece "Name;param" at the pen, on a new line when it does not fit.
    /// </summary>
    private void AddSpecial(string tag)
    {
        int split = tag.IndexOf(';');
        string name = split < 0 ? tag : tag.Substring(0, split);
        string param = split < 0 ? string.Empty : tag.Substring(split + 1);

        GameObject prefab = UIManager.GetUIPrefab(SPECIAL_PREFAB_DIR + name);
        GameObject go = prefab != null ? (Instantiate(prefab) as GameObject) : new GameObject();
        go.name = name;
        go.SetActive(true);

        Vector2 size = new Vector2(fontSize, fontSize);
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null && widget.width > 0 && widget.height > 0)
        {
            size = new Vector2(widget.width, widget.height);
        }

        FlushSegment();
        if (x + (int)size.x > width && x > 0)
        {
            NewLine(fontSize + spacingY);
        }

        Transform tr = go.transform;
        tr.parent = transform;
        tr.localPosition = new Vector3(x, -lineTop, 0f);
        tr.localScale = Vector3.one;
        go.layer = gameObject.layer;

        RichTextParam richParam = go.GetComponent<RichTextParam>();
        if (richParam == null)
        {
            richParam = go.AddComponent<RichTextParam>();
        }
        richParam.clickParam = param;
        richParam.size = size;

        Transform labelTr = tr.Find("Label");
        if (labelTr != null)
        {
            labelTr.GetComponent<UILabel>().text = param.Split('|')[0];
        }
        if (name.StartsWith("RichtextBtn"))
        {
            UIEventListener.Get(go).onClick += Chat.OnMutualMsgBtnClicked;
        }

        x += (int)size.x;
        segmentX = x;
        if ((int)size.y > lineHeight)
        {
            lineHeight = (int)size.y;
        }
    }

    private void NewLine(int nextLineHeight)
    {
        FlushSegment();
        lineTop += lineHeight;
        lineHeight = nextLineHeight;
        lineCount++;
        x = 0;
        segmentX = 0;
    }

    /// <summary>
    /// Turns the text gathered on this line into one label; colours still open are closed here
    /// and opened again for the next label.
    /// </summary>
    private void FlushSegment()
    {
        if (segmentHasText)
        {
            StringBuilder sb = new StringBuilder(segment.ToString());
            for (int k = 0; k < openColours.Count; k++)
            {
                sb.Append("[-]");
            }
            GameObject go = new GameObject(string.Format("Line{0}_{1}", lineCount, segmentX));
            go.layer = gameObject.layer;
            Transform tr = go.transform;
            tr.parent = transform;
            tr.localPosition = new Vector3(segmentX, -lineTop, 0f);
            tr.localScale = Vector3.one;
            UILabel label = go.AddComponent<UILabel>();
            label.text = sb.ToString();
        }
        segment.Length = 0;
        foreach (string code in openColours)
        {
            segment.Append(code);
        }
        segmentHasText = false;
        segmentX = x;
    }
}
