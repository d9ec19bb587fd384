// Stand-in for Unity's rendering types: renderers, sprites, textures with real pixels, materials,
// the orthographic camera and the canvas. Nothing is drawn (the renderer is not rebuilt): a
// camera render clears its target to the background colour.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] internal bool enabledFlag = true;
        [SerializeField] internal Material mat;
        [SerializeField] internal int order;
        [SerializeField] internal string layerName = "Default";
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        // As in Unity: a destroyed renderer's order can't be read.
        public int sortingOrder { get => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : order; set => order = value; }
        public string sortingLayerName { get => layerName; set => layerName = value; }
        /// <summary>
        /// This gives the same object as sharedMaterial, so changing it affects every renderer that
        /// shares it. Unity's material returns a copy that belongs to this renderer alone.
        /// </summary>
        public Material material { get { if (mat == null) mat = new Material((Shader)null); return mat; } set => mat = value; }
        public Material sharedMaterial { get => mat; set => mat = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public bool isVisible => Visibility.InView(this);
        internal override void Attach(GameObject go) { base.Attach(go); Visibility.renderers.Add(this); }
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] internal Sprite spriteRef;
        [SerializeField] internal Color colorValue = Color.white;
        [SerializeField] internal Vector2 sizeValue;
        [SerializeField] internal SpriteDrawMode mode;
        public Sprite sprite { get => spriteRef; set { spriteRef = value; if (mode == SpriteDrawMode.Simple && value != null) sizeValue = value.bounds.size; } }
        public Color color { get => colorValue; set => colorValue = value; }
        public SpriteDrawMode drawMode { get => mode; set => mode = value; }
        public Vector2 size { get => mode == SpriteDrawMode.Simple && spriteRef != null ? (Vector2)spriteRef.bounds.size : sizeValue; set => sizeValue = value; }
        public bool flipX, flipY;
        public override Bounds bounds
        {
            get
            {
                if (spriteRef == null) return new Bounds(transform.position, Vector3.zero);
                var local = spriteRef.bounds;
                if (mode != SpriteDrawMode.Simple) local = new Bounds(Vector3.zero, new Vector3(sizeValue.x, sizeValue.y, 0));
                return Geometry.WorldBounds(transform, local);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public enum SpriteMeshType { FullRect, Tight }

    public class Sprite : Object
    {
        internal Texture2D tex;
        internal Rect rectValue;
        internal Vector2 pivotPixels;
        internal float ppu = 100f;
        public Texture2D texture => tex;
        public Rect rect => rectValue;
        public Rect textureRect => rectValue;
        public Vector2 pivot => pivotPixels;
        public float pixelsPerUnit => ppu;
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rectValue.width / ppu, rectValue.height / ppu, 0.2f);
                var center = new Vector3((rectValue.width / 2f - pivotPixels.x) / ppu, (rectValue.height / 2f - pivotPixels.y) / ppu, 0);
                return new Bounds(center, size);
            }
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            // The extrude and meshType arguments are ignored here. Unity uses them to build the
            // sprite's mesh.
            return new Sprite { tex = texture, rectValue = rect, pivotPixels = new Vector2(pivot.x * rect.width, pivot.y * rect.height), ppu = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGBAHalf = 17 }

    public class Texture : Object
    {
        internal int w, h;
        Color[] data;
        /// <summary>Made on first use, so large blank placeholders cost nothing until read or written.</summary>
        internal Color[] pixels { get => data ??= new Color[Math.Max(0, w * h)]; set => data = value; }
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
        internal void Allocate(int width, int height) { w = width; h = height; data = null; }
        internal Color Pixel(int x, int y) => x < 0 || y < 0 || x >= w || y >= h ? Color.clear : pixels[y * w + x];
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format is only recorded and mipChain is ignored: every texture stores full float
        /// colours. For example, an RGB24 texture keeps any alpha written with SetPixel, while
        /// Unity would read alpha 1.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Allocate(width, height); }
        /// <summary>
        /// Coordinates outside the texture give Color.clear here. Unity clamps or wraps them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => Pixel(x, y);
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        /// <summary>
        /// An array of the wrong size is copied only as far as the shorter of the two arrays. Unity
        /// rejects an array smaller than the texture.
        /// </summary>
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        /// <summary>
        /// This does nothing here, since the pixel array is the only copy. Unity uploads the pixels
        /// to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>Reads from RenderTexture.active into this texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var src = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, src != null ? src.Pixel((int)source.x + x, (int)source.y + y) : Color.black);
        }
        public byte[] EncodeToPNG() => Png.Encode(w, h, pixels);
        public bool LoadImage(byte[] data)
        {
            // If decoding fails, the texture is left unchanged. Unity replaces it with a small
            // placeholder image.
            if (!Png.Decode(data, out int width, out int height, out var px)) return false;
            w = width; h = height; pixels = px;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { Allocate(width, height); }
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
        internal void Fill(Color c) { for (int i = 0; i < pixels.Length; i++) pixels[i] = c; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // Any name gives a shader here; a new one is made and cached on first request. Unity's
            // Shader.Find returns null for a name it does not know.
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? "Default-Material"; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) ? (Color)v : Color.white;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) ? (float)v : 0f;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? (Texture)v : null;
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            if (clearColor) RenderTexture.active?.Fill(backgroundColor);
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) => Blit(source, dest, null);
        /// <summary>
        /// This overload draws nothing. Unity blits to the screen.
        /// </summary>
        public static void Blit(Texture source, Material mat) { }
        /// <summary>Copies the source's pixels, scaled; a material's shader is art and not run.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (dest == null) return;
            if (source == null) return;
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.pixels[y * dest.width + x] = source.Pixel(x * source.width / Math.Max(1, dest.width), y * source.height / Math.Max(1, dest.height));
        }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            var cam = Camera.main;
            // The saved image is only the main camera's background colour, or black when there is
            // no main camera. Unity saves the rendered frame.
            var tex = new Texture2D(Screen.width, Screen.height);
            var bg = cam != null ? cam.backgroundColor : Color.black;
            for (int i = 0; i < tex.pixels.Length; i++) tex.pixels[i] = bg;
            Engine.AtEndOfFrame(() => System.IO.File.WriteAllBytes(filename, tex.EncodeToPNG()));
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public RenderTexture targetTexture;

        internal override void Attach(GameObject go) { base.Attach(go); all.Add(this); }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c.destroyed);
                foreach (var c in all) if (c.gameObject.tag == "MainCamera" && c.isActiveAndEnabled) return c;
                return null;
            }
        }
        Rect PixelRect => targetTexture != null ? new Rect(0, 0, targetTexture.width, targetTexture.height)
            : new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)PixelRect.width;
        public int pixelHeight => (int)PixelRect.height;
        public float aspect => pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight;

        /// <summary>
        /// The projection here is always orthographic, even when orthographic is false. Unity uses
        /// a perspective projection for such cameras.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var local = new Vector3((v.x * 2 - 1) * orthographicSize * aspect, (v.y * 2 - 1) * orthographicSize, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / (orthographicSize * aspect) + 1) / 2, (local.y / orthographicSize + 1) / 2, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var r = PixelRect;
            return ViewportToWorldPoint(new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var r = PixelRect;
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * r.width + r.x, v.y * r.height + r.y, v.z);
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var o = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(o, transform.forward);
        }
        /// <summary>Nothing is drawn: the target is cleared to the background colour.</summary>
        public void Render()
        {
            if (targetTexture != null) targetTexture.Fill(backgroundColor);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder;

        /// <summary>A root overlay canvas covers the screen: its rectangle is the screen, in pixels.</summary>
        internal void Drive()
        {
            // Only root Screen Space - Overlay canvases are sized to the screen here. Unity also
            // lays out Screen Space - Camera canvases, using their camera.
            if (renderMode != RenderMode.ScreenSpaceOverlay || !(transform is RectTransform rt)) return;
            if (transform.parent != null && transform.parent.GetComponentInParent<Canvas>() != null) return;
            rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            rt.localScale = Vector3.one;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
        }
        void Awake() => Drive();
        void OnEnable() => Drive();
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }
}

namespace StandIn
{
    using UnityEngine;

    public static class Geometry
    {
        /// <summary>The world-space box around a local box carried by the transform.</summary>
        public static Bounds WorldBounds(Transform t, Bounds local)
        {
            var m = t.WorldMatrix;
            Vector3 lo = local.min, hi = local.max;
            var b = new Bounds(m.MultiplyPoint(lo), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(m.MultiplyPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
            return b;
        }
    }

    /// <summary>OnBecameVisible / OnBecameInvisible for renderers entering and leaving the view of any camera
    /// that draws to the screen (in front of it).</summary>
    public static class Visibility
    {
        internal static readonly List<Renderer> renderers = new List<Renderer>();
        static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        static Visibility() { Engine.ResetSubsystems += () => { renderers.Clear(); visible.Clear(); }; }

        internal static bool InView(Renderer r)
        {
            if (!r.enabled || !r.gameObject.activeInHierarchy) return false;
            var b = r.bounds;
            foreach (var cam in Camera.all)
            {
                // Cameras count here without regard to their cullingMask. In Unity, a camera does
                // not draw layers left out of its mask, and those renderers are not made visible
                // by it.
                if (cam.destroyed || !cam.isActiveAndEnabled || cam.targetTexture != null || b.max.z < cam.transform.position.z) continue;
                var lo = cam.ViewportToWorldPoint(Vector3.zero);
                var hi = cam.ViewportToWorldPoint(new Vector3(1, 1, 0));
                if (b.max.x >= lo.x && b.min.x <= hi.x && b.max.y >= lo.y && b.min.y <= hi.y) return true;
            }
            return false;
        }

        internal static void Check()
        {
            renderers.RemoveAll(r => r.destroyed);
            foreach (var r in new List<Renderer>(renderers))
            {
                if (!r.gameObject.live) continue;
                bool interested = false;
                foreach (var c in r.gameObject.components)
                    if (c is MonoBehaviour && (Engine.HasMethod(c, "OnBecameVisible", 0) || Engine.HasMethod(c, "OnBecameInvisible", 0))) { interested = true; break; }
                if (!interested) continue;
                bool now = InView(r), was = visible.Contains(r);
                if (now && !was) { visible.Add(r); Engine.SendMessage(r.gameObject, "OnBecameVisible"); }
                else if (!now && was) { visible.Remove(r); Engine.SendMessage(r.gameObject, "OnBecameInvisible"); }
            }
        }
    }
}
