// Stand-in for the DragonBones runtime (DragonBones): an armature's animation player, its
// animation states, the events it sends, and the armature's slots. One animation plays at a time
// (a fade-in switches at once); it runs for its length per loop, sends LOOP_COMPLETE at each loop
// end and COMPLETE after the last, during the armature's frame update.
using StandIn;
using System.Collections.Generic;

namespace DragonBones
{
    public enum AnimationFadeOutMode { SameLayerAndGroup }

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public const string LOOP_COMPLETE = "loopComplete";
        public AnimationState animationState;
    }

    /// <summary>One play of a named animation.</summary>
    public class AnimationState
    {
        public readonly string name;
        /// <summary>Loops to play; 0 plays for ever. May be changed while it plays.</summary>
        public int playTimes;
        public float timeScale = 1f;

        internal readonly float length;
        internal float time, startTime;
        internal bool backwards, playing;
        internal int loops, startFrame;

        internal AnimationState(string name, float length) { this.name = name; this.length = length; }
    }

    public class Animation
    {
        /// <summary>What a playTimes of -1 (the data's own count) means here: for ever. The game's
        /// callers pass -1 for idle and pose animations and set playTimes = 1 afterwards when they
        /// want a COMPLETE (PlayAnimRandomTime, SyvobexAnim, BackDoor_DB, Main_YiLong, ...).</summary>
        internal const int DefaultPlayTimes = 0;
        const float Epsilon = 1e-4f;

        readonly UnityArmatureComponent owner;
        AnimationState current;

        internal Animation(UnityArmatureComponent owner) { this.owner = owner; }

        public string lastAnimationName { get; private set; }
        public bool isPlaying => current != null && current.playing;

        /// <summary>Plays the animation from its start (no name: the last one again).</summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            if (string.IsNullOrEmpty(animationName)) animationName = lastAnimationName;
            if (string.IsNullOrEmpty(animationName)) return null;
            return Begin(animationName, playTimes, 0f, false, "");
        }

        /// <summary>Switches to the animation (the stand-in doesn't blend: the fade is instant).</summary>
        public AnimationState FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0, string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup)
            => Begin(animationName, playTimes, 0f, false, "");

        /// <summary>Plays from this time into the first loop; later loops start at 0.</summary>
        public AnimationState GotoAndPlayByTime(string animationName, float time = 0, int playTimes = -1)
            => Begin(animationName, playTimes, time, false, time > 0 ? " (from " + time + " s)" : "");

        public AnimationState GotoAndPlayByFrame(string animationName, uint frame = 0, int playTimes = -1)
            => Begin(animationName, playTimes, frame / owner.frameRate, false, frame > 0 ? " (from frame " + frame + ")" : "");

        /// <summary>Shows the animation's pose at this progress (0 to 1), not playing.</summary>
        public AnimationState GotoAndStopByProgress(string animationName, float progress = 0)
        {
            var s = Begin(animationName, -1, progress * owner.LengthOf(animationName), false, " (stopped at " + (int)(progress * 100) + "%)");
            if (s != null) s.playing = false;
            return s;
        }

        /// <summary>Plays backwards from this progress (0 to 1) to the start; each loop starts there again.</summary>
        public AnimationState GotoAndPlayByProgress_BACK(string animationName, float progress = 1, int playTimes = -1)
            => Begin(animationName, playTimes, progress * owner.LengthOf(animationName), true, " (backwards)");

        /// <summary>Stops the animation (no name: whichever plays) at its pose; no COMPLETE is sent.</summary>
        public void Stop(string animationName)
        {
            if (current != null && (animationName == null || animationName == current.name)) current.playing = false;
        }

        AnimationState Begin(string animationName, int playTimes, float startTime, bool backwards, string note)
        {
            if (string.IsNullOrEmpty(animationName)) return null;
            var s = new AnimationState(animationName, owner.LengthOf(animationName))
            {
                playTimes = playTimes < 0 ? DefaultPlayTimes : playTimes,
                backwards = backwards,
                playing = true,
                startFrame = Engine.frameCount,
            };
            s.startTime = s.time = System.Math.Clamp(startTime, 0f, s.length);
            current = s;
            lastAnimationName = animationName;
            Engine.Output("[armature] " + owner.name + ": " + animationName + note);
            return s;
        }

        /// <summary>The armature's frame update: moves the playing animation on and sends its events.
        /// An animation started during this frame begins moving on the next one.</summary>
        internal void Advance(float deltaTime)
        {
            var s = current;
            if (s == null || !s.playing || s.startFrame == Engine.frameCount) return;
            s.time += (s.backwards ? -deltaTime : deltaTime) * s.timeScale;
            bool loopEnded = s.backwards ? s.time <= Epsilon : s.time >= s.length - Epsilon;
            if (!loopEnded) return;
            s.loops++;
            bool last = s.playTimes > 0 && s.loops >= s.playTimes;
            if (last) { s.playing = false; s.time = s.backwards ? 0f : s.length; }
            else if (s.backwards) s.time = s.startTime;
            else s.time = s.length > Epsilon ? System.Math.Max(0f, s.time - s.length) : 0f;
            owner.DispatchEvent(EventObject.LOOP_COMPLETE, new EventObject { animationState = s });
            if (last && current == s) owner.DispatchEvent(EventObject.COMPLETE, new EventObject { animationState = s });
        }
    }

    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        /// <summary>The named slot (the stand-in has no art, so any name is a slot).</summary>
        public Slot GetSlot(string name)
        {
            if (!slots.TryGetValue(name, out var slot)) slots[name] = slot = new Slot();
            return slot;
        }
    }

    public class Slot
    {
        /// <summary>Which of the slot's displays (images) it shows.</summary>
        public int displayIndex { get; set; }
    }
}
