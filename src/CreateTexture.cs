/*
 * Builds one outline sprite per furniture type that encloses all of an object's child sprites,
 * caches it in FurnitureGlobal.furnitureBorder, and gives each object its own copy as
 * furniture.border. Init must run before CreateBorder, since it fetches the Furniture and fills
 * sprs. CreateBorder renders in stages: it composites every sprite into one render texture with
 * the CombineTexture shader, reads the result into tmp, then runs the outline shader and reads it
 * back into tmp again. DestroyBorder frees that shared texture once no other Furniture's border
 * still uses it.
 */
using UnityEngine;

public class CreateTexture : MonoBehaviour
{
    private float lineWidth;

    private Material nowMat;

    private Texture2D nowTexture;

    private RectInt nowWH;

    public SpriteRenderer[] sprs;

    private Furniture furniture;
    private Color clearColor = new Color(0, 0, 0, 0);
    public void Init()
    {
        furniture = GetComponent<Furniture>();
        // sprs is filled only when the inspector left it empty; the search also picks up a
        // SpriteRenderer on this object itself.
        if (sprs.Length == 0)
        {
            sprs = GetComponentsInChildren<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Holds the border texture this object rendered or, for a type already cached, the texture its
    /// cloned border shows; DestroyBorder compares against it.
    /// </summary>
    Texture2D tmp;
    public void CreateBorder()
    {
        GameObject borderSpr;
        // Only the first object of a furniture type renders a texture; later ones clone the cached
        // template.
        if (!MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.ContainsKey(furniture.furnitureType))
        {
            int pixelWidth = 0;
            int pixelHeight = 0;
            Rect newrect = default;

            for (int i = 0; i < sprs.Length; i++)
            {
                SpriteRenderer sr = sprs[i];
                Sprite sprite = sr.sprite;
                // World-unit rect sized by the sprite's own bounds and centred on the transform
                // position.
                Rect sprRect = new Rect(sr.transform.position.x - sprite.bounds.extents.x, sr.transform.position.y - sprite.bounds.extents.y, sprite.bounds.extents.x * 2f, sprite.bounds.extents.y * 2f);
                if (i == 0)
                {
                    newrect = sprRect;
                    continue;
                }
                // Grows the union rect, e.g. (0,0,1,1) and (0.5,-0.5,1,1) give
                // MinMax(0,-0.5,1.5,1).
                newrect = Rect.MinMaxRect(Mathf.Min(newrect.xMin, sprRect.xMin), Mathf.Min(newrect.yMin, sprRect.yMin), Mathf.Max(newrect.xMax, sprRect.xMax), Mathf.Max(newrect.yMax, sprRect.yMax));
            }
            // 100 pixels per world unit, truncated; the extra 40 leaves a 20-pixel margin on every
            // side for the outline, so 1.5 units become 150 + 40 = 190 pixels.
            pixelWidth = (int)(newrect.width * 100);
            pixelHeight = (int)(newrect.height * 100);
            tmp = new Texture2D(pixelWidth + 40, pixelHeight + 40, TextureFormat.RGBAHalf, false);
            Color32 c = new Color32(0, 0, 0, 0);
            // Reading back a render texture cleared to transparent c makes every pixel of tmp
            // transparent before compositing.
            RenderTexture active = RenderTexture.GetTemporary(tmp.width, tmp.height);

            RenderTexture.active = active;
            GL.Clear(false, true, c);
            tmp.ReadPixels(new Rect(0.0f, 0.0f, tmp.width, tmp.height), 0, 0);
            tmp.Apply();
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(active);
            Material CombineTexture = new Material(Shader.Find("PP/CombineTexture"));
            active = RenderTexture.GetTemporary(tmp.width, tmp.height);
            RenderTexture.active = active;
            // active starts as a copy of the cleared tmp, is bound as _MainTex and is also the
            // target of every sprite pass below.
            Graphics.Blit(tmp, active);
            CombineTexture.SetTexture("_MainTex", active);
            CombineTexture.SetFloat("_Mw", tmp.width);
            CombineTexture.SetFloat("_Mh", tmp.height);
            for (int i = 0; i < sprs.Length; i++)
            {
                SpriteRenderer sr = sprs[i];
                Sprite sprite = sr.sprite;
                Rect sprRect = new Rect(sr.transform.position.x - sprite.bounds.extents.x, sr.transform.position.y - sprite.bounds.extents.y, sprite.bounds.extents.x * 2f, sprite.bounds.extents.y * 2f);
                // Pixel offset of the sprite's lower-left corner inside the texture: a sprite 0.5
                // units right of the union's edge lands at 50 + 20 = 70.
                int texX = (int)((sprRect.xMin - newrect.xMin) * 100f) + 20;
                int texY = (int)((sprRect.yMin - newrect.yMin) * 100f) + 20;
                CombineTexture.SetTexture("_SecTex", sprite.texture);
                CombineTexture.SetFloat("_Tx", texX);
                CombineTexture.SetFloat("_Ty", texY);
                // textureRect is the sprite's pixel region within its (possibly atlas) texture,
                // and _STw/_STh give the full texture size.
                CombineTexture.SetFloat("_Sx", sprite.textureRect.x);
                CombineTexture.SetFloat("_Sy", sprite.textureRect.y);
                CombineTexture.SetFloat("_Sw", sprite.textureRect.width);
                CombineTexture.SetFloat("_Sh", sprite.textureRect.height);
                CombineTexture.SetFloat("_STw", sprite.texture.width);
                CombineTexture.SetFloat("_STh", sprite.texture.height);
                Graphics.Blit(null, active, CombineTexture);
            }

            // active is still the current render texture here, so ReadPixels copies the finished
            // composite into tmp.
            tmp.ReadPixels(new Rect(0.0f, 0.0f, tmp.width, tmp.height), 0, 0);
            tmp.Apply();
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(active);
            borderSpr = new GameObject("border", typeof(SpriteRenderer));
            borderSpr.transform.parent = transform;
            // Centre of the union rect, which matches the 0.5,0.5 pivot used when the sprite is
            // created.
            borderSpr.transform.position = new Vector3(newrect.center.x, newrect.center.y);
            // Negative sorting order draws the border behind the furniture sprites.
            borderSpr.GetComponent<SpriteRenderer>().sortingOrder = -20;
            borderSpr.transform.localPosition = new Vector3(borderSpr.transform.localPosition.x, borderSpr.transform.localPosition.y, 0);
            Material outlineMat = new Material(Shader.Find("Sprites/SpriteOutline"));
            outlineMat.SetFloat("_MaxLineWidth", 12);
        
            active = RenderTexture.GetTemporary(tmp.width, tmp.height);
            RenderTexture.active = active;
            GL.Clear(false, true, c);

            Graphics.Blit(tmp, outlineMat);
            // The outlined image replaces the composite in tmp.
            tmp.ReadPixels(new Rect(0.0f, 0.0f, tmp.width, tmp.height), 0, 0);
            tmp.Apply();
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(active);
            SpriteRenderer spriteRenderer = borderSpr.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = Sprite.Create(tmp, new Rect(0f, 0f, tmp.width, tmp.height), new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect);
            spriteRenderer.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.white];
            lineWidth = 8;
            step = -1f;
            // worldPositionStays false keeps the local offset computed under this object, so each
            // clone instantiated under another object sits at the same offset.
            borderSpr.transform.SetParent(MonoSingleton<FurnitureGlobal>.Instance.transform, false);
            // The cached template stays hidden; only clones are shown.
            borderSpr.SetActive(false);
            MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.Add(furniture.furnitureType, borderSpr);
            tmp.name = furniture.furnitureType.ToString();
        }
        else
        {
            borderSpr = MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder[furniture.furnitureType];
        }

        // Every object, the first one included, gets its own clone; the clone starts inactive like
        // the template, hence the SetActive call below.
        furniture.border = Instantiate(borderSpr, transform).GetComponent<SpriteRenderer>();
        // tmp is still null when this object took the cached path, so it adopts the shared texture
        // for DestroyBorder's comparison.
        if (!tmp)
        {
            tmp = furniture.border.sprite.texture;
        }
        furniture.border.gameObject.SetActive(true);
    }
    public void DestroyBorder()
    {
        // The texture is shared by every piece of this type, in other rooms and the pool too; it
        // stays while another one's border still shows it.
        foreach (Furniture item in FindObjectsOfType<Furniture>(true))
        {
            if (item != furniture && item.border && item.border.sprite.texture == tmp)
            {
                return;
            }
        }
        Destroy(tmp);
    }

    private float step = 1; 
    void Update()
    {
    }
}
