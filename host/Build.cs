using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects in code the way the scene files hold them: names, parents, positions,
/// components and their fields. Sprites are blank placeholders of the given size in world units.
/// </summary>
public static class B
{
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T With<T>(this GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();

    /// <summary>A blank placeholder sprite, w × h world units at 100 pixels a unit, pivot in the centre.</summary>
    public static UnityEngine.Sprite Blank(string name, float w, float h)
    {
        var tex = new Texture2D(Mathf.Max(1, Mathf.RoundToInt(w * 100)), Mathf.Max(1, Mathf.RoundToInt(h * 100))) { name = name };
        var s = UnityEngine.Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static SpriteRenderer Sprite(this GameObject go, string spriteName, float w, float h, int order = 0)
    {
        var sr = go.With<SpriteRenderer>();
        sr.sprite = Blank(spriteName, w, h);
        sr.sortingOrder = order;
        return sr;
    }

    public static BoxCollider Box(this GameObject go, float w, float h, float depth = 0.2f)
    {
        var c = go.With<BoxCollider>();
        c.size = new Vector3(w, h, depth);
        return c;
    }

    public static BoxCollider2D Box2D(this GameObject go, float w, float h, bool trigger = false)
    {
        var c = go.With<BoxCollider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        return c;
    }

    public static UnityArmatureComponent Armature(this GameObject go, string startAnimation = null)
    {
        var a = go.With<UnityArmatureComponent>();
        a.startAnimation = startAnimation;
        return a;
    }

    /// <summary>An overlay canvas (the screen, in pixels) or, with a camera, one drawn by that camera: its child, the
    /// screen's pixels 5 units in front of it.</summary>
    public static Canvas Canvas(string name, Transform parent = null, int order = 0, Camera camera = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        var c = go.AddComponent<Canvas>();
        c.sortingOrder = order;
        if (camera != null)
        {
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = camera;
            go.transform.localPosition = new Vector3(0, 0, 5);
            go.transform.localScale = Vector3.one * (2 * camera.orthographicSize / Screen.height);
            ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        }
        return c;
    }

    /// <summary>A UI element: position and size in the canvas's pixels, an Image unless told otherwise.</summary>
    public static GameObject UI(string name, Transform parent, float x, float y, float w, float h, bool image = true, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        var rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(w, h);
        if (image) go.AddComponent<Image>();
        if (!active) go.SetActive(false);
        return go;
    }

    public static Button Button(string name, Transform parent, float x, float y, float w = 160, float h = 120, bool active = true)
    {
        return UI(name, parent, x, y, w, h, true, active).AddComponent<Button>();
    }

    public static Text Text(string name, Transform parent, float x, float y, string text = "", float w = 300, float h = 80)
    {
        var t = UI(name, parent, x, y, w, h, false).AddComponent<Text>();
        t.text = text;
        t.raycastTarget = false;
        return t;
    }

    /// <summary>A listener the scene wires in the editor (kept when the object is copied).</summary>
    public static void Wire(this UnityEngine.Events.UnityEventBase ev, Object target, string method) => ev.AddPersistentListener(target, method);
}
