using UnityEngine;

/// <summary>
/// Holds, on a container prefab, textures that are not loaded by name (the dialog portraits);
/// GetNonResource hands one out by its number in the list, or null for a number outside it.
/// </summary>
public class NonResourceContainerManager : MonoBehaviour
{
    public Texture[] textures;

    public Texture GetNonResource(int index)
    {
        if (textures == null || index < 0 || index >= textures.Length)
        {
            return null;
        }
        return textures[index];
    }
}
