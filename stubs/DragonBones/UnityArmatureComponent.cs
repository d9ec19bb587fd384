// Stand-in for the DragonBones runtime for Unity (DragonBones): the armature component the scenes
// carry, its event dispatchers and its data asset. The animation data is art the stand-in doesn't
// have, so an armature plays each named animation for a fixed length (DefaultLength, or a length
// the scene sets per name in animationLengths) and advances it in its Update, one frame at a time.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace DragonBones
{
    /// <summary>A listener for the armature's events: the event type and its object.</summary>
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    /// <summary>Keeps listeners by event type and calls them as the game's code (exceptions are logged).</summary>
    public class UnityEventDispatcher<T> : MonoBehaviour
    {
        readonly Dictionary<string, List<ListenerDelegate<T>>> listeners = new Dictionary<string, List<ListenerDelegate<T>>>();

        public void AddEventListener(string type, ListenerDelegate<T> listener)
        {
            if (!listeners.TryGetValue(type, out var list)) listeners[type] = list = new List<ListenerDelegate<T>>();
            list.Add(listener);
        }

        internal void DispatchEvent(string type, T eventObject)
        {
            if (!listeners.TryGetValue(type, out var list)) return;
            foreach (var listener in new List<ListenerDelegate<T>>(list)) Engine.Call(() => listener(type, eventObject));
        }
    }

    public class DragonBoneEventDispatcher : UnityEventDispatcher<EventObject>
    {
        /// <summary>The same as AddEventListener.</summary>
        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener) => AddEventListener(type, listener);
    }

    /// <summary>How long one of the armature's animations lasts (set by the scene when a caller needs it).</summary>
    [Serializable]
    public class AnimationLength
    {
        public string animation;
        public float seconds;
    }

    public class UnityArmatureComponent : DragonBoneEventDispatcher
    {
        /// <summary>The length of an animation the scene gives none for. Longer than the game's timed
        /// waits inside an animation (RedEye_Chara switches clips 1.08 s into a drop and restarts
        /// "2hongyan_ok" at frame 39, 1.6 s; Cold_Chara hides the thermometer 0.67 s into "ganmao"),
        /// so each of them falls inside the clip as in the art.</summary>
        public const float DefaultLength = 2f;

        /// <summary>The animation the armature shows when it wakes, looping; the game's Start methods
        /// read it as lastAnimationName (a door's closed pose, a face's "moren"). Empty: it shows
        /// none and isn't playing (Main_YiLong waits for isPlaying to be false).</summary>
        public string startAnimation;
        /// <summary>Lengths of named animations that need another than DefaultLength.</summary>
        public List<AnimationLength> animationLengths = new List<AnimationLength>();
        /// <summary>Frames per second of the armature's data (GotoAndPlayByFrame).</summary>
        public float frameRate = 24f;
        [SerializeField] UnityDragonBonesData data;

        Animation anim;
        Armature arm;

        public Animation animation => anim ??= new Animation(this);
        public Armature armature => arm ??= new Armature();
        /// <summary>The armature's data asset; one with a single atlas is made when the scene set none.</summary>
        public UnityDragonBonesData unityData
        {
            get => data ??= UnityDragonBonesData.WithOneAtlas(name);
            set => data = value;
        }

        void Awake()
        {
            // Unless the game already played one on it before it woke.
            if (!string.IsNullOrEmpty(startAnimation) && animation.lastAnimationName == null) animation.Play(startAnimation);
        }

        void Update() => animation.Advance(Time.deltaTime);

        internal float LengthOf(string animationName)
        {
            foreach (var l in animationLengths) if (l != null && l.animation == animationName) return Mathf.Max(0f, l.seconds);
            return DefaultLength;
        }
    }

    /// <summary>The armature's data asset: its texture atlases and their materials.</summary>
    public class UnityDragonBonesData : UnityEngine.Object
    {
        [Serializable]
        public class TextureAtlas
        {
            public Material material;
        }

        public TextureAtlas[] textureAtlas = new TextureAtlas[0];

        internal static UnityDragonBonesData WithOneAtlas(string armatureName) => new UnityDragonBonesData
        {
            name = armatureName + "_Data",
            textureAtlas = new[] { new TextureAtlas { material = new Material(Shader.Find("Sprites/Default")) { name = armatureName + "_Mat" } } },
        };
    }
}
