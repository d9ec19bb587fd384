/*
 * Sets up the start scene by hiding the canvas, moving tuzi_Tf to x = HalfScreenWidth_World + 2.5
 * and shrinking the start button to zero. AdPay's splash callback starts SyvobexAnim, and its
 * animFinished event shows the canvas and calls PlayStartAnim, so the order is splash, that
 * animation, then the intro. The start button loads the Loading scene, going through an
 * interstitial first when Buy.Instance.Payed is false.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start_Anim : MonoBehaviour
{
    public GameObject canvas;
    public MyCollButton startBtn;
    public Transform tuzi_Tf;

    private float tuziStartPosX_Local;

    private void Start()
    {
        tuziStartPosX_Local = tuzi_Tf.localPosition.x;
        tuzi_Tf.SetLocalX(MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World + 2.5f);
        startBtn.transform.localScale = Vector3.zero;
        startBtn.transform.eulerAngles = new Vector3(0, 0, -180);
        canvas.SetActive(false);

        MonoSingleton<SyvobexAnim>.Instance.animFinished.AddListener(() =>
        {
            canvas.SetActive(true);
            PlayStartAnim();
        });
        MonoSingleton<AdPay>.Instance.OnSplashCallback(() =>
        {
            MonoSingleton<SyvobexAnim>.Instance.PlayAnim();
        });
        FitScreen();
        MonoSingleton<AdPay>.Instance.InitPrivacy();
    }

    private void PlayStartAnim()
    {
        MonoSingleton<AudioManager>.Instance.PlayMusic(SoundType.OutClinic_Bg, true);
        // tuzi slides back to its saved x over 1 s. The button then spins from -180 to 0 while
        // growing to 1.1, and afterwards pulses between 1.1 and 1 forever.
        tuzi_Tf.DOLocalMoveX(tuziStartPosX_Local, 1).OnComplete(() =>
        {
            startBtn.transform.DORotate(Vector3.zero, 1);
            startBtn.transform.DOScale(1.1f, 1).OnComplete(() =>
            {
                startBtn.transform.DOScale(1, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            });
        });
        // The listener is added only here, so the button does nothing until animFinished has
        // fired.
        startBtn.OnMouseClick.AddListener(() =>
        {
            if (Buy.Instance.Payed == false)
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(() =>
                {
                    MyFlurry.LogEvent("开始按钮");
                    SceneManager.LoadScene("Loading");
                });
            }
            else
            {
                MyFlurry.LogEvent("开始按钮");
                SceneManager.LoadScene("Loading");
            }
        });
    }

    /// <summary>
    /// 假设宽度是1080，看到的高度超出1920了
    /// </summary>
    public void FitScreen()
    {
        Camera cam = GetComponent<Camera>();
        // The camera is enlarged only when height/width exceeds 9/16: a 1024×768 screen gives 0.75
        // / 0.5625 ≈ 1.33, so a size of 5 becomes about 6.67.
        float nowScale = (float)Screen.height / Screen.width;
        float baseScale = 9f / 16;
        if (nowScale > baseScale)
        {
            float orthographicSize = cam.orthographicSize;
            orthographicSize *= nowScale / baseScale;
            cam.orthographicSize = orthographicSize;
        }
    }
}
