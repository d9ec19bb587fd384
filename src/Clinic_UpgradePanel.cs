/*
 * A level-up reward popup. Showing it adds the reward to the saved coins and saves at once, then
 * scales the panel in and sets the continue button pulsing. Continue shrinks the panel and stops
 * the pulse. It then hands back to ClinicGlobal to animate coins and check for another level-up.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;

public class Clinic_UpgradePanel : MonoBehaviour
{
    public Transform panel;
    public TextMeshPro textMeshPro;
    public GameObject darkMask;
    public MyCollButton continueBtn;

    private int getCoin = 0;
    private Tweener btnScaleTween;

    private void Start()
    {
        //宽和高 都比屏幕大，更重要的是比物体大，以免全透视不到
        Vector2 worldSize = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)) - ClinicGameGlobal.Instance.gameCam.transform.position;
        darkMask.transform.localScale = new Vector3(Mathf.Abs(worldSize.x) * 2 + 1, Mathf.Abs(worldSize.y) * 2 + 1, 1);

        // Panel and button sit at zero scale until ShowUpgradePanel grows them.
        panel.localScale = Vector3.zero;
        continueBtn.transform.localScale = Vector3.zero;

        continueBtn.OnMouseClick.AddListener(HideUpgradePanel);
    }

    public void ShowUpgradePanel(int getCoin)
    {
        AudioManager.Instance.PlaySound(SoundType.shengji);

        SaveReadInfo.Instance.DataInfo.coin += getCoin;
        SaveReadInfo.Instance.CreateJson();

        this.getCoin = getCoin;
        textMeshPro.text = getCoin.ToString();

        darkMask.SetActive(true);
        panel.gameObject.SetActive(true);

        panel.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            btnScaleTween = continueBtn.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBack).OnComplete(() =>
            {
                // After the button pops in, it pulses between 1 and 1.3 forever; the field always
                // holds the current tween so HideUpgradePanel can kill it.
                btnScaleTween = continueBtn.transform.DOScale(Vector3.one * 1.3f, 0.6f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
            });
        });
    }


    public void HideUpgradePanel()
    {
        panel.DOScale(0, 0.3f).OnComplete(() =>
        {
            btnScaleTween.Kill();
            continueBtn.transform.localScale = Vector3.zero;
            darkMask.SetActive(false);
            panel.gameObject.SetActive(false);

            // Two particles per cycle for a tenth of the reward in cycles: 25 coins gives 2
            // cycles. getCoin is cleared afterwards.
            ClinicGlobal.Instance.AddCoinAnim(2, getCoin / 10);
            ClinicGlobal.Instance.AddExpAndLevelAnim();
            getCoin = 0;
        });
    }
}
