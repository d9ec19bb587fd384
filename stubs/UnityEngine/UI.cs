// Stand-in for UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events and
// UnityEngine.SceneManagement: UI elements hit by the pointer through their RectTransforms,
// buttons and the pointer-handler interfaces called from the pointer, events with runtime and
// scene-wired (persistent) listeners, and scene loading for the scenes host/ registers.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener the scene wires in the editor: a method of an object, copied with it.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public void Invoke(object[] args)
        {
            if (target == null) return;
            var m = Engine.FindMethod(target.GetType(), methodName, args.Length) ?? Engine.FindMethod(target.GetType(), methodName, 0);
            if (m == null) { Debug.LogError("No method " + methodName + " on " + target); return; }
            Engine.Call(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        /// <summary>Wires a listener as the scene does (host/): it is kept when the object is copied.</summary>
        public void AddPersistentListener(Object target, string methodName) => persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();
        List<UnityAction> Calls => calls ??= new List<UnityAction>();
        public void AddListener(UnityAction call) => Calls.Add(call);
        public void RemoveListener(UnityAction call) => Calls.Remove(call);
        public override void RemoveAllListeners() => Calls.Clear();
        public void Invoke()
        {
            foreach (var p in new List<PersistentCall>(persistentCalls)) p.Invoke(new object[0]);
            foreach (var c in new List<UnityAction>(Calls)) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        List<UnityAction<T0>> Calls => calls ??= new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => Calls.Remove(call);
        public override void RemoveAllListeners() => Calls.Clear();
        public void Invoke(T0 arg0)
        {
            foreach (var p in new List<PersistentCall>(persistentCalls)) p.Invoke(new object[] { arg0 });
            foreach (var c in new List<UnityAction<T0>>(Calls)) c(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerPress { get; set; }
        /// <summary>
        /// This is a GameObject here, whereas Unity's pointerCurrentRaycast is a RaycastResult.
        /// </summary>
        public GameObject pointerCurrentRaycast { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public int depth { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        static readonly List<EventSystem> all = new List<EventSystem>();
        internal override void Attach(GameObject go) { base.Attach(go); all.Add(this); }
        public static EventSystem current
        {
            get { all.RemoveAll(e => e.destroyed); return all.Find(e => e.isActiveAndEnabled); }
        }
        /// <summary>The UI graphics under the point, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Only UI graphics are hit here, and depth is always left at 0. Unity's RaycastAll
            // also gathers hits from physics raycasters and fills in depth.
            foreach (var g in UIHits.At(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] internal Color colorValue = Color.white;
        public bool raycastTarget = true;
        public virtual Color color { get => colorValue; set => colorValue = value; }
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
        internal override void Attach(GameObject go) { base.Attach(go); UIHits.graphics.Add(this); }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] internal Sprite spriteRef;
        public Type type;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public Sprite sprite { get => spriteRef; set => spriteRef = value; }
        public override void SetNativeSize()
        {
            if (spriteRef != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(spriteRef.rect.width, spriteRef.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] internal string textValue = "";
        public Font font;
        public int fontSize = 14;
        public virtual string text { get => textValue; set => textValue = value ?? ""; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            Engine.Output("[click] " + Engine.PathOf(gameObject));
            onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : Events.UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true, vertical = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 normalizedPosition
        {
            get
            {
                var view = viewport != null ? viewport : transform as RectTransform;
                if (content == null || view == null) return Vector2.zero;
                Vector2 range = content.sizeDelta - view.sizeDelta;
                return new Vector2(range.x > 0 ? Mathf.Clamp01(-content.anchoredPosition.x / range.x) : 0, range.y > 0 ? Mathf.Clamp01(content.anchoredPosition.y / range.y) : 0);
            }
        }
        public void OnBeginDrag(PointerEventData eventData) { }
        public void OnDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || content == null) return;
            var d = eventData.delta;
            // The content moves by the raw pointer delta, with no elasticity, inertia or bounds.
            // Unity's ScrollRect defaults to elastic movement, which springs the content back
            // inside the viewport.
            content.anchoredPosition += new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            onValueChanged.Invoke(normalizedPosition);
        }
        public void OnEndDrag(PointerEventData eventData) { }
    }

    public abstract class LayoutGroup : Behaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null && data.loaded;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        public static Scene GetSceneByName(string name) => new Scene(Engine.FindScene(name));
        public static void LoadScene(string sceneName) => Engine.LoadSceneQueued(sceneName, false, null);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.SceneNameAt(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            SceneLoads.Start(op, sceneName, mode == LoadSceneMode.Additive);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            var s = Engine.FindScene(sceneName);
            if (s == null) return null;
            Engine.UnloadSceneQueued(s, op);
            return op;
        }
    }
}

namespace StandIn
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>Async scene loads: the progress climbs to 0.9 over a few frames, then the scene loads once activation is allowed.</summary>
    public static class SceneLoads
    {
        static readonly List<(AsyncOperation op, string name, bool additive)> loads = new List<(AsyncOperation, string, bool)>();
        static SceneLoads()
        {
            Engine.ResetSubsystems += loads.Clear;
            Engine.AfterUpdate += Step;
        }
        internal static void Start(AsyncOperation op, string name, bool additive) => loads.Add((op, name, additive));
        static void Step()
        {
            foreach (var l in new List<(AsyncOperation op, string name, bool additive)>(loads))
            {
                if (l.op.progressValue < 0.9f) { l.op.progressValue = Mathf.Min(0.9f, l.op.progressValue + 0.3f); continue; }
                if (!l.op.allowSceneActivation) continue;
                loads.Remove(l);
                Engine.LoadSceneQueued(l.name, l.additive, l.op);
            }
        }
    }

    /// <summary>Which UI graphics lie under a screen point, from their RectTransforms.</summary>
    public static class UIHits
    {
        internal static readonly List<Graphic> graphics = new List<Graphic>();
        static UIHits() { Engine.ResetSubsystems += graphics.Clear; }

        /// <summary>The screen rectangle of a UI element (overlay canvases are in pixels; others go through the canvas camera).</summary>
        public static Rect ScreenRect(RectTransform rt)
        {
            var r = rt.rect;
            var a = rt.TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            var b = rt.TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            var canvas = rt.GetComponentInParent<Canvas>();
            if (canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay)
            {
                var cam = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
                if (cam != null) { a = cam.WorldToScreenPoint(a); b = cam.WorldToScreenPoint(b); }
            }
            return Rect.MinMaxRect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y));
        }

        /// <summary>Graphics under the point, topmost first (higher canvas order, then later in the hierarchy).</summary>
        public static List<Graphic> At(Vector2 screenPoint)
        {
            graphics.RemoveAll(g => g.destroyed);
            var hits = new List<(Graphic g, int order, int index)>();
            int index = 0;
            var rank = new Dictionary<Graphic, int>();
            foreach (var go in Engine.AllLiveObjects())
                foreach (var c in go.components) if (c is Graphic gr) rank[gr] = index++;
            foreach (var g in graphics)
            {
                if (!g.raycastTarget || !g.isActiveAndEnabled || !(g.transform is RectTransform rt)) continue;
                var canvas = g.GetComponentInParent<Canvas>();
                if (canvas == null || !canvas.isActiveAndEnabled) continue;
                if (!ScreenRect(rt).Contains(screenPoint)) continue;
                hits.Add((g, canvas.sortingOrder, rank.TryGetValue(g, out int i) ? i : 0));
            }
            hits.Sort((x, y) => x.order != y.order ? y.order.CompareTo(x.order) : y.index.CompareTo(x.index));
            return hits.ConvertAll(h => h.g);
        }
    }
}
