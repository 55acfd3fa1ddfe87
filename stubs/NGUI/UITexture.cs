// Stands in for the NGUI toolkit's UITexture: a widget showing a whole texture. Nothing is drawn;
// it keeps the texture it was given.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
