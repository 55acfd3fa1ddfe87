// Stands in for the NGUI toolkit's UIAtlas: the component on an atlas object that lists the
// sprites cut from its texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}
