/*
 * Takes a photo when tapped. It spawns a pooled picture object at the first child's position,
 * under the active scene. It renders takePictureCam into a texture and shows that on a new
 * Sprites/Default material. The flash fades in and is hidden after 0.3 seconds, and the picture
 * slides to a random x. Start looks up the first child and FlashLight, so both must exist.
 */
using DG.Tweening;
using TouchScript.Gestures;
using UnityEngine;

public class TakePicture : Goods {
    public Camera takePictureCam;
    public ScreenShot screenShot;
    public GameObject picture;
    private Transform start_Tf;
    private SpriteRenderer flashLight;
    public RenderTexture tex;

    protected override void Start() {
        start_Tf = transform.GetChild(0);
        flashLight = transform.Find("FlashLight").GetComponent<SpriteRenderer>();

        MyOnTouchClick.AddListener(() => {
            TakeAPicture();
        });
    }

    public void TakeAPicture() {
        GameObject pic = MonoSingleton<GameObjectPool>.Instance.CreateObject("picture", picture, start_Tf.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        Material mat = pic.GetComponentInChildren<MeshRenderer>().sharedMaterial;
        mat = new Material(Shader.Find("Sprites/Default"));
        // The capture covers the camera's full pixel width and height, starting from the origin.
        Texture2D text2d = screenShot.CaptureCamera(takePictureCam, new Rect(Vector2.zero, new Vector2 (takePictureCam.pixelWidth, takePictureCam.pixelHeight)));
        mat.mainTexture = text2d;
        // Assigning .material gives this picture its own material, so each photo keeps its own
        // texture.
        pic.GetComponentInChildren<MeshRenderer>().material = mat;

        flashLight.color = new Color(1,1,1, 0);
        flashLight.gameObject.SetActive(true);
        // The flash fades in over 0.2 seconds and is switched off at 0.3 seconds, so it is fully
        // lit only briefly.
        flashLight.DOFade(1f, 0.2f);
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => { flashLight.gameObject.SetActive(false); }, 0.3f));

        // The x is a float from 76 to 77, so the pictures spread slightly instead of stacking
        // exactly.
        pic.transform.DOMoveX(UnityEngine.Random.Range(76f, 77f), 0.5f);
        // The camera is pointed back at tex only after the capture.
        takePictureCam.targetTexture = tex;
    }

}
