/*
 * Singleton controller for the big map. ShowBigMap calls the ad step; its callback saves the main
 * camera position, moves the camera away and activates the map, and BackToScene restores both.
 * Update drags BMCam sideways with the mouse and, on release, lets it glide on in a DOTween move
 * sized from the last frame's step. Clickable items compare startRefPos with nowRefPos so that a
 * drag ending on them is not taken as a click.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class BigMap : MonoSingleton<BigMap> {
    public Sprite download_SprZh, comingSoon_SprZh;
    public Sprite download_SprKo, comingSoon_SprKo;
    public List<Collider> mapeItems = new List<Collider>();//BigMap下所有MapItems
    public Button back_Btn;
    //保存摄像机位置
    public Vector3 mainCamPos;
    //大地图摄像机
    public Transform BMCam;
    [HideInInspector]
    //鼠标按下位置
    public Vector3 startRefPos;
    [HideInInspector]
    //鼠标上一帧位置
    public Vector3 lastRefPos;
    [HideInInspector]
    //当前鼠标位置
    public Vector3 nowRefPos;
    Tweener camTween;
    float disBetweenFrame;//计算最后两帧之间距离来决定追踪的距离
    private void Start()
    {
        back_Btn.onClick.AddListener(() =>
        {
            BackToScene();
        });
    }
    public void ShowBigMap()
    {
        //展示插屏广告
        MonoSingleton<AdPay>.Instance.ShowInterstitial(ContinueShow);
    }
    void ContinueShow()
    {
        mainCamPos = Camera.main.transform.position;
        Camera.main.transform.position = new Vector3(0, 0, 100);
        gameObject.SetActive(true);
    }
    public void BackToScene()
    {
        Camera.main.transform.position = mainCamPos;
        gameObject.SetActive(false);
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Stops any glide still running, so a new press takes over the camera at once.
            camTween.Kill();
            startRefPos = lastRefPos = nowRefPos = MonoSingleton<MyGlobal>.Instance.referenceCamera.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButton(0))
        {
            nowRefPos = MonoSingleton<MyGlobal>.Instance.referenceCamera.ScreenToWorldPoint(Input.mousePosition);
            Vector3 newPos = BMCam.position;
            // Moving the camera against the pointer keeps the map under the finger.
            newPos.x = BMCam.position.x - (nowRefPos - lastRefPos).x;
            BMCam.position = newPos;

            disBetweenFrame = lastRefPos.x - nowRefPos.x;
            lastRefPos = nowRefPos;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // The glide goes five times the last frame's step and lasts 0.3 s per unit. E.g. a
            // last step of 2 moves 10 more units over 0.6 s.
            float distance = BMCam.position.x + disBetweenFrame * 5;
            camTween = BMCam.DOMoveX(distance, Mathf.Abs(disBetweenFrame) * 0.3f);
        }

    }
}
