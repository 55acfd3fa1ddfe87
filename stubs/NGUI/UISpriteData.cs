// Stands in for the NGUI toolkit's UISpriteData: one sprite of an atlas, known by its name.
public class UISpriteData
{
    public string name = "Sprite";
}
