// The stand-in's own player loop (not a Unity API): what the Unity engine does around the game's
// scripts. host/ registers the scenes, builds them and drives Frame(); the Unity stand-in types
// call in here for the life cycle (Awake, OnEnable, Start, Update, ...), Instantiate, Destroy,
// scenes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>A loaded (or loading) Unity scene.</summary>
    public sealed class SceneData
    {
        public string name;
        public int buildIndex = -1;
        public int handle;
        public bool loaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public static partial class Engine
    {
        /// <summary>Where the game's logs and the engine's reports go (host/ prints them).</summary>
        public static Action<string> Output = s => Console.WriteLine(s);
        /// <summary>Exceptions thrown by the game's scripts: logged and counted, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public const float FrameTime = 1f / 60f;
        public static int frameCount;

        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static SceneData activeScene;
        static readonly SceneData ddolScene = new SceneData { name = "DontDestroyOnLoad", loaded = true, handle = -1 };
        static SceneData buildingScene;
        static int prefabDepth;
        static int nextHandle = 1;

        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Action> endOfFrameActions = new List<Action>();
        static readonly List<Action> sceneOps = new List<Action>();

        /// <summary>Clears every scene, object and queue: a fresh engine (tests start each run with it).</summary>
        public static void Reset()
        {
            foreach (var s in new List<SceneData>(loadedScenes)) foreach (var r in new List<GameObject>(s.roots)) DestroyNow(r);
            foreach (var r in new List<GameObject>(ddolScene.roots)) DestroyNow(r);
            loadedScenes.Clear(); ddolScene.roots.Clear(); activeScene = null; buildingScene = null; prefabDepth = 0;
            behaviours.Clear(); pendingStart.Clear(); destroyQueue.Clear(); endOfFrameActions.Clear(); sceneOps.Clear();
            coroutines.Clear(); invokes.Clear(); timers.Clear(); Exceptions.Clear(); sceneOrder.Clear(); sceneBuilders.Clear();
            frameCount = 0;
            ResetSubsystems?.Invoke();
        }
        /// <summary>Subsystems (time, input, resources, tweens, ...) clear their state here.</summary>
        public static event Action ResetSubsystems;

        // ------------------------------------------------------------------ scenes

        public static void RegisterScene(string name, Action build)
        {
            if (!sceneBuilders.ContainsKey(name)) sceneOrder.Add(name);
            sceneBuilders[name] = build;
        }
        public static string SceneNameAt(int buildIndex) => sceneOrder[buildIndex];

        /// <summary>Loads a scene now (host's first scene); the game's own loads go through LoadSceneQueued.</summary>
        public static SceneData LoadScene(string name, bool additive)
        {
            if (!sceneBuilders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return null; }
            if (!additive)
            {
                foreach (var s in new List<SceneData>(loadedScenes)) UnloadNow(s);
            }
            var scene = new SceneData { name = name, buildIndex = sceneOrder.IndexOf(name), handle = nextHandle++ };
            loadedScenes.Add(scene);
            if (!additive || activeScene == null) activeScene = scene;
            var outer = buildingScene;
            buildingScene = scene;
            try { build(); }
            finally { buildingScene = outer; }
            scene.loaded = true;
            Output("[scene] loaded " + name + (additive ? " (additive)" : ""));
            foreach (var root in new List<GameObject>(scene.roots)) MakeLive(root);
            foreach (var root in new List<GameObject>(scene.roots)) if (root.activeInHierarchy) Activate(root);
            return scene;
        }

        internal static void LoadSceneQueued(string name, bool additive, AsyncOperation op)
        {
            sceneOps.Add(() => { LoadScene(name, additive); op?.Finish(); });
        }

        internal static void UnloadNow(SceneData s)
        {
            foreach (var r in new List<GameObject>(s.roots)) DestroyNow(r);
            s.loaded = false;
            loadedScenes.Remove(s);
            if (activeScene == s) activeScene = loadedScenes.Count > 0 ? loadedScenes[0] : null;
        }
        internal static void UnloadSceneQueued(SceneData s, AsyncOperation op)
        {
            sceneOps.Add(() => { UnloadNow(s); Output("[scene] unloaded " + s.name); op?.Finish(); });
        }

        public static SceneData FindScene(string name) => loadedScenes.Find(s => s.name == name);

        /// <summary>Objects made inside build() are prefabs: never live, found by Resources.</summary>
        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            prefabDepth++;
            try { return build(); }
            finally { prefabDepth--; }
        }

        internal static void Created(GameObject go)
        {
            if (prefabDepth > 0) { go.live = false; return; }
            if (buildingScene != null) { go.live = false; go.sceneData = buildingScene; buildingScene.roots.Add(go); return; }
            go.live = true;
            go.sceneData = activeScene ?? ddolScene;
            go.sceneData.roots.Add(go);
        }

        static void MakeLive(GameObject go)
        {
            go.live = true;
            foreach (var c in go.transformRef.children) MakeLive(c.gameObject);
        }

        static void SetScene(GameObject go, SceneData s)
        {
            go.sceneData = s;
            foreach (var c in go.transformRef.children) SetScene(c.gameObject, s);
        }

        internal static void Reparent(Transform t, Transform p)
        {
            var go = t.gameObject;
            bool was = go.activeInHierarchy;
            if (t.parentRef != null) t.parentRef.children.Remove(t);
            else go.sceneData?.roots.Remove(go);
            t.parentRef = p;
            if (p != null)
            {
                p.children.Add(t);
                SetScene(go, p.gameObject.sceneData);
                if (p.gameObject.live && !go.live) MakeLive(go);
            }
            else
            {
                if (go.sceneData == null && go.live) go.sceneData = activeScene ?? ddolScene;
                go.sceneData?.roots.Add(go);
            }
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void SetRootIndex(Transform t, int index)
        {
            var roots = t.gameObject.sceneData?.roots;
            if (roots == null) return;
            roots.Remove(t.gameObject);
            roots.Insert(Mathf.Clamp(index, 0, roots.Count), t.gameObject);
        }
        internal static int RootIndex(Transform t) => t.gameObject.sceneData == null ? 0 : t.gameObject.sceneData.roots.IndexOf(t.gameObject);

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // A child's whole root hierarchy is moved here and no warning is logged, while Unity
            // warns that DontDestroyOnLoad only works for root GameObjects or components on them.
            var root = go.transformRef.root.gameObject;
            if (root.sceneData == ddolScene) return;
            root.sceneData?.roots.Remove(root);
            SetScene(root, ddolScene);
            ddolScene.roots.Add(root);
        }

        /// <summary>Every loaded scene, then DontDestroyOnLoad, in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllLiveObjects()
        {
            var scenes = new List<SceneData>(loadedScenes) { ddolScene };
            foreach (var s in scenes)
                foreach (var r in new List<GameObject>(s.roots))
                    foreach (var go in Walk(r)) yield return go;
        }
        public static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.destroyed) yield break;
            yield return go;
            foreach (var c in new List<Transform>(go.transformRef.children))
                foreach (var g in Walk(c.gameObject)) yield return g;
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive = false)
        {
            var result = new List<Object>();
            foreach (var go in AllLiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            // Trimming leading slashes lets '/A/B' match any object whose path ends in A/B,
            // whereas in Unity's GameObject.Find a leading slash limits the match to a root object
            // named A.
            string path = name.TrimStart('/');
            foreach (var go in AllLiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (PathOf(go).EndsWith(path) && (PathOf(go) == path || PathOf(go).EndsWith("/" + path))) return go;
            }
            return null;
        }
        public static string PathOf(GameObject go)
        {
            var t = go.transformRef;
            string p = go.name;
            for (t = t.parentRef; t != null; t = t.parentRef) p = t.gameObject.name + "/" + p;
            return p;
        }

        // ------------------------------------------------------------------ life cycle

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && go.GetComponent(rt) == null && !typeof(Transform).IsAssignableFrom(rt)) AddComponent(go, rt);
            if (type == typeof(RectTransform))
            {
                if (go.transformRef is RectTransform rtf) return rtf;
                var old = go.transformRef;
                var rect = new RectTransform { localPos = old.localPos, localRot = old.localRot, localScl = old.localScl };
                rect.Attach(go);
                rect.parentRef = old.parentRef;
                if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rect;
                foreach (var ch in old.children) { ch.parentRef = rect; rect.children.Add(ch); }
                go.components[go.components.IndexOf(old)] = rect;
                go.transformRef = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            FillDefaults(c, type, 0);
            c.Attach(go);
            go.components.Add(c);
            if (go.activeInHierarchy && c is Behaviour b) WakeAndEnable(b);
            return c;
        }

        static void WakeAndEnable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                Send(b, "Awake");
                if (b.destroyed || !b.owner.activeInHierarchy) return;
            }
            if (b.enabledFlag && !b.enableCalled)
            {
                b.enableCalled = true;
                Send(b, "OnEnable");
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in new List<Component>(go.components))
            {
                if (c is Behaviour b && !b.destroyed) WakeAndEnable(b);
                if (!go.activeInHierarchy) return;
            }
            foreach (var ch in new List<Transform>(go.transformRef.children)) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in new List<Component>(go.components))
            {
                if (c is Behaviour b && b.enableCalled)
                {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
                if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            }
            foreach (var ch in new List<Transform>(go.transformRef.children))
                if (ch.gameObject.activeSelfFlag) Deactivate(ch.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfFlag = value;
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value) return;
            b.enabledFlag = value;
            if (b.owner == null || !b.owner.activeInHierarchy) return;
            if (value) WakeAndEnable(b);
            else if (b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable"); }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        public static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var g in new List<GameObject>(Walk(go)))
                    foreach (var c in new List<Component>(g.components))
                        if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                foreach (var g in new List<GameObject>(Walk(go)))
                {
                    foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopAllCoroutines(mb); }
                    g.destroyed = true;
                }
                var t = go.transformRef;
                if (t.parentRef != null) t.parentRef.children.Remove(t);
                else go.sceneData?.roots.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
                // and logs an error that tells the caller to destroy the GameObject instead.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp is Behaviour b)
                {
                    if (b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                if (comp is MonoBehaviour mb) StopAllCoroutines(mb);
                comp.destroyed = true;
                comp.owner?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ------------------------------------------------------------------ messages

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        public static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            m = null;
            for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argCount) { m = mi; break; }
            }
            methodCache[key] = m;
            return m;
        }

        public static bool HasMethod(Object target, string name, int argCount) => FindMethod(target.GetType(), name, argCount) != null;

        /// <summary>Calls the message on the behaviour when it has it; a Start or message that returns IEnumerator runs as a coroutine.</summary>
        public static object Send(Object target, string name, params object[] args)
        {
            if (target == null) return null;
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(target.GetType(), name, 0); if (m != null) args = new object[0]; }
            if (m == null) return null;
            object result = Call(() => m.Invoke(target, args));
            if (result is IEnumerator e && target is MonoBehaviour mb) return StartCoroutine(mb, e, null);
            return result;
        }

        /// <summary>Runs game code the way Unity does: an exception is logged and the frame goes on.</summary>
        public static object Call(Func<object> f)
        {
            try { return f(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Exceptions.Add(e);
                Output("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return null;
            }
        }
        public static void Call(Action a) => Call(() => { a(); return null; });

        internal static void SendMessage(GameObject go, string name, params object[] args)
        {
            // A message that no component answers passes silently here, whereas Unity's
            // SendMessage, with its default RequireReceiver option, logs an error that the message
            // has no receiver.
            foreach (var c in new List<Component>(go.components))
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, name, args);
        }

        /// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationFocus, OnApplicationQuit).</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var b in new List<Behaviour>(behaviours))
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, name, args);
        }

        // ------------------------------------------------------------------ the frame

        /// <summary>Hooks the other parts of the stand-in run at their place in the frame.</summary>
        public static event Action BeforeUpdate, AfterUpdate, AfterLateUpdate, EndOfFrame;

        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameTime);
            InputState.BeginFrame();
            PhysicsWorld.Step(FrameTime);
            PointerEvents.Process();
            BeforeUpdate?.Invoke();
            RunPendingStarts();
            foreach (var b in new List<Behaviour>(behaviours))
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Send(b, "Update");
            RunPendingStarts();
            RunCoroutines(false);
            RunInvokes();
            AfterUpdate?.Invoke();
            foreach (var b in new List<Behaviour>(behaviours))
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            AfterLateUpdate?.Invoke();
            Visibility.Check();
            GUIPass();
            RunCoroutines(true);
            EndOfFrame?.Invoke();
            foreach (var a in new List<Action>(endOfFrameActions)) { endOfFrameActions.Remove(a); Call(a); }
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                var (obj, time) = destroyQueue[i];
                if (time <= Time.time + 1e-5f) { destroyQueue.RemoveAt(i--); DestroyNow(obj); }
            }
            foreach (var op in new List<Action>(sceneOps)) { sceneOps.Remove(op); Call(op); }
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// <summary>Runs frames for this much game time.</summary>
        public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

        static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = new List<Behaviour>(pendingStart);
                pendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        // ------------------------------------------------------------------ OnGUI

        /// <summary>The GUILayout button host/ presses on the next OnGUI pass.</summary>
        public static string PendingGuiButton;
        internal static bool inGui;
        static void GUIPass()
        {
            inGui = true;
            foreach (var b in new List<Behaviour>(behaviours))
                if (!b.destroyed && b.started && b.isActiveAndEnabled && FindMethod(b.GetType(), "OnGUI", 0) != null) Send(b, "OnGUI");
            inGui = false;
            PendingGuiButton = null;
        }
    }
}
