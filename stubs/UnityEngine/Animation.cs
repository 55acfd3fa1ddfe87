// Stand-in for the Unity engine's Animation component: it plays nothing, but keeps its clips and
// their states; a played clip counts as playing for its length in game time (or until stopped when
// it loops), and a clip's end event calls its function on the object when the clip ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        private AnimationClip m_Clip;

        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;

        /// <summary>The default clip, which Play() without a name plays.</summary>
        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; if (value != null && Find(value.name) == null) AddClip(value, value.name); }
        }

        /// <summary>The clips the component holds (the editor's Animations list).</summary>
        public AnimationClip[] animations
        {
            set { foreach (AnimationClip c in value) AddClip(c, c.name); }
        }

        public AnimationState this[string name] { get { return Find(name); } }

        /// <summary>Started clips whose end event has not been sent yet.</summary>
        private static readonly List<AnimationState> s_Pending = new List<AnimationState>();

        /// <summary>End of a frame: sends the end event of each clip that has ended while its object
        /// stayed active; a clip stopped before its end sends none.</summary>
        internal static void SendEndEvents()
        {
            foreach (AnimationState s in s_Pending.ToArray())
            {
                Animation a = s.owner;
                if (a.m_Destroyed || !s.started) { s_Pending.Remove(s); continue; }
                if (s.playing || !a.isActiveAndEnabled) continue;
                s_Pending.Remove(s);
                a.gameObject.SendMessage(s.clip.endEvent, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void ResetAll() { s_Pending.Clear(); }

        internal static void Started(AnimationState s)
        {
            if (s.clip != null && s.clip.endEvent != null && !s_Pending.Contains(s)) s_Pending.Add(s);
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in states)
                if (s.name == name) return s;
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            AnimationState s = Find(newName);
            if (s == null)
            {
                s = new AnimationState(this, newName);
                states.Add(s);
            }
            s.clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s == null ? null : s.clip;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.playing;
        }

        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play()
        {
            if (m_Clip == null) return false;
            AnimationState s = null;
            foreach (AnimationState st in states)
                if (st.clip == m_Clip) { s = st; break; }
            if (s == null)
            {
                AddClip(m_Clip, m_Clip.name);
                s = Find(m_Clip.name);
            }
            return Play(s.name);
        }

        /// <summary>Plays the named clip from its start and stops the others; false (with the
        /// engine's warning) when there is no such clip.</summary>
        public bool Play(string animation)
        {
            AnimationState s = Find(animation);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
                return false;
            }
            foreach (AnimationState other in states)
                if (other != s) other.Halt();
            s.Start();
            return true;
        }

        public bool Play(string animation, PlayMode mode) { return Play(animation); }

        /// <summary>Fades to the named clip: here it starts at once, unless it is already playing.</summary>
        public void CrossFade(string animation) { CrossFade(animation, 0.3f); }

        public void CrossFade(string animation, float fadeLength)
        {
            AnimationState s = Find(animation);
            if (s != null && s.playing)
            {
                foreach (AnimationState other in states)
                    if (other != s) other.Halt();
                return;
            }
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in states) s.Halt();
        }

        public void Stop(string name)
        {
            AnimationState s = Find(name);
            if (s != null) s.Halt();
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }
    }

    /// <summary>Stand-in for the engine's AnimationState: one clip's play state on an Animation.</summary>
    public sealed class AnimationState
    {
        internal readonly Animation owner;
        internal bool started;
        private float startTime;

        internal AnimationState(Animation owner, string name)
        {
            this.owner = owner;
            this.name = name;
            speed = 1f;
        }

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; }
        public bool enabled { get { return playing; } set { if (value && !playing) Start(); else if (!value) Halt(); } }

        private WrapMode m_WrapMode = WrapMode.Default;

        public WrapMode wrapMode
        {
            get { return m_WrapMode != WrapMode.Default ? m_WrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip.wrapMode; }
            set { m_WrapMode = value; }
        }

        public float length { get { return clip == null ? 0f : clip.length; } }

        /// <summary>Seconds of game time since it started playing.</summary>
        public float time
        {
            get { return started ? (Time.time - startTime) * speed : 0f; }
            set { startTime = Time.time - (speed != 0f ? value / speed : 0f); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal void Start()
        {
            started = true;
            startTime = Time.time;
            Animation.Started(this);
        }

        internal void Halt() { started = false; }

        internal bool playing
        {
            get
            {
                if (!started) return false;
                WrapMode w = wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
                return time < length;
            }
        }
    }
}
