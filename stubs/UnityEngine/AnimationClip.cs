// Stand-in for the Unity engine's AnimationClip: a named clip with a length; it holds no curves.
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }
}
