using UnityEngine;

/// <summary>
/// What a piece embedded in a rich text message carries: its param from the #&lt;Name;param&gt;#
/// tag (for buttons "action|data") and the room it takes in the line.
/// </summary>
public class RichTextParam : MonoBehaviour
{
    public string clickParam = string.Empty;

    public Vector2 size;

    public string GetClickParam()
    {
        return clickParam;
    }
}
