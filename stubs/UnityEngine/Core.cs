// Stand-in for UnityEngine's static services the game calls: Time, Debug, Application, Screen,
// SystemInfo, Random, the inspector attributes, and the yield instructions of coroutines.
using System;
using System.Collections;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This stub returns the same summed frame time as Time.time, unlike Unity, where
        /// realtimeSinceStartup is wall-clock time that runs independently of the game clock.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount => Engine.frameCount;
        internal static void Advance(float dt) { deltaTime = dt; time += dt; }
        static Time() { Engine.ResetSubsystems += () => { time = 0; deltaTime = 0; }; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output("[log] " + message);
        public static void LogWarning(object message) => Engine.Output("[warning] " + message);
        public static void LogError(object message) => Engine.Output("[error] " + message);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        public static string persistentDataPath => Device.DataFolder;
        /// <summary>
        /// This stub returns the same folder as persistentDataPath, unlike Unity, where the two
        /// paths are separate locations.
        /// </summary>
        public static string dataPath => Device.DataFolder;
        public static string identifier => Device.Identifier;
        public static string version => Device.Version;
        /// <summary>
        /// This stub always reports a non-editor Android player, unlike Unity, which reports the
        /// platform it actually runs on.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => Device.Language;
        /// <summary>
        /// This stub only logs the address and records it in Device.OpenedUrls, unlike Unity, which
        /// hands the URL to the operating system.
        /// </summary>
        public static void OpenURL(string url) { Engine.Output("[url] " + url); Device.OpenedUrls.Add(url); }
        /// <summary>
        /// This stub only logs and sets Device.QuitRequested, unlike Unity, which ends the running
        /// application.
        /// </summary>
        public static void Quit() { Engine.Output("[quit]"); Device.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a fixed model string, unlike Unity, which reports the real device's model.
        /// </summary>
        public static string deviceModel => "StandIn Phone";
        public static DeviceType deviceType => DeviceType.Handheld;
    }

    public static class Screen
    {
        public static int width => Device.ScreenWidth;
        public static int height => Device.ScreenHeight;
        static ScreenOrientation orientationSet = ScreenOrientation.LandscapeLeft;
        static Screen() { Engine.ResetSubsystems += () => orientationSet = ScreenOrientation.LandscapeLeft; }
        /// <summary>While auto-rotating, the way the phone is held.</summary>
        public static ScreenOrientation orientation
        {
            get => orientationSet == ScreenOrientation.AutoRotation ? Device.Orientation : orientationSet;
            set => orientationSet = value;
        }
        public static Rect safeArea => Device.SafeArea ?? new Rect(0, 0, width, height);
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from the fixed seed 1, so every run gives the same sequence unless
        /// InitState is called, unlike Unity, which seeds differently at each launch.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        /// <summary>
        /// NextDouble stays below 1, so this stub never returns maxInclusive, unlike Unity, whose
        /// float Range can return the maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        public static float value => (float)rng.NextDouble();
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
        public static void InitState(int seed) => rng = new System.Random(seed);
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal Coroutine child;
        internal bool done;
        internal int yieldFrame;
        internal float resumeTime;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }
    public class AsyncOperation : YieldInstruction
    {
        bool done;
        internal float progressValue;
        public virtual bool isDone => done;
        public float progress => done ? 1f : progressValue;
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { done = true; progressValue = 1f; }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// This stub accepts only #RRGGBB and #RRGGBBAA, unlike Unity, which also parses #RGB,
        /// #RGBA and color names such as "red".
        /// </summary>
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = Color.white;
            if (string.IsNullOrEmpty(html) || html[0] != '#') return false;
            string h = html.Substring(1);
            if (h.Length != 6 && h.Length != 8) return false;
            try
            {
                float C(int i) => Convert.ToInt32(h.Substring(i, 2), 16) / 255f;
                color = new Color(C(0), C(2), C(4), h.Length == 8 ? C(6) : 1f);
                return true;
            }
            catch (FormatException) { return false; }
        }
    }

    public class Font : Object { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Only imported by the game (HitSth.cs); the namespace holds this attribute.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace StandIn
{
    /// <summary>The phone the stand-in plays: set by host/ from its command line.</summary>
    public static class Device
    {
        public static string DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
        public static UnityEngine.SystemLanguage Language = UnityEngine.SystemLanguage.English;
        public static string Identifier = "com.game.clinic";
        public static string Version = "1.0";
        public static int ScreenWidth = 1920, ScreenHeight = 1080;
        public static UnityEngine.Rect? SafeArea;
        /// <summary>How the player holds the phone (what an auto-rotating screen follows).</summary>
        public static UnityEngine.ScreenOrientation Orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
        public static readonly System.Collections.Generic.List<string> OpenedUrls = new System.Collections.Generic.List<string>();
        public static bool QuitRequested;
        public static bool InBackground;
        /// <summary>The folder of the game's Resources (src/Resources, copied beside the build).</summary>
        public static string ResourcesFolder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources");
    }
}
