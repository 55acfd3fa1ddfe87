// Stand-in for the Unity engine's Font and TextMesh: nothing is rasterised or drawn; a text mesh
// keeps its text.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        /// <summary>Makes the engine rasterise these characters into the font texture: there is none.</summary>
        public void RequestCharactersInTexture(string characters, int size = 0) { }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
