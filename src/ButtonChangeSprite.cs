/*
 * Swaps an NGUI sprite to the pressed image while the button is held, and restores the image it
 * had at wake-up on release.
 */
using UnityEngine;

public class ButtonChangeSprite : MonoBehaviour
{
    public UISprite Sprite;
    public string OnPressSprite;

    private string originalSprite;

    void Awake()
    {
        // Without a target sprite the component removes itself, so OnPress never runs against a
        // null Sprite.
        if (Sprite == null)
        {
            
            Destroy(this);
            return;
        }
        originalSprite = Sprite.spriteName;
    }

    void OnPress(bool isPressed)
    {
        Sprite.spriteName = isPressed ? OnPressSprite : originalSprite;
    }
}
