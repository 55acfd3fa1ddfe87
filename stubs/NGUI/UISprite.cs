// Stands in for the NGUI toolkit's UISprite: a widget showing the named sprite of an atlas. Nothing
// is drawn; the sprite keeps its atlas and sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
