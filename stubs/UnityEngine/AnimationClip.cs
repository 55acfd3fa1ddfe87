// Stand-in for the Unity engine's AnimationClip: a named clip with a length; it holds no curves,
// only the function that its event at the clip's end calls (set by the clip asset, written in a
// view as "name>Function").
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }

        /// <summary>The function that the clip's end event calls on the animated object (none when null).</summary>
        internal string endEvent;
    }
}
