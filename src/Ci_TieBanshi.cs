/*
 * Slides the plaster board between an off-screen x, 6.5 units right of HalfScreenWidth_World, and
 * HalfScreenWidth_World itself. The first ReShowBanshi places it off screen.
 */
using DG.Tweening;
using UnityEngine;

public class Ci_TieBanshi : MonoBehaviour
{
    private bool isInit;
    private Tweener moveXTween; //移动动画
    private void Init()
    {
        transform.position = new Vector3(ClinicGameGlobal.Instance.HalfScreenWidth_World + 6.5f, transform.position.y, transform.position.z);
        isInit = true;
    }

    public void ReShowBanshi()
    {
        if (!isInit)
        {
            Init();
        }
        if (gameObject.activeSelf)
        {
            // Hiding first and showing from the callback makes the slide-in start from the
            // off-screen x.
            HideBanshi(ShowBanshi);
        }
        else
        {
            ShowBanshi();
        }

    }
    public void ShowBanshi()
    {
        gameObject.SetActive(true);
        moveXTween.Kill();
        moveXTween = transform.DOMoveX(ClinicGameGlobal.Instance.HalfScreenWidth_World, 1).SetEase(Ease.InOutBack);
    }

    public void HideBanshi(CallBack onHideFinished = null)
    {
        // Killing stops overlapping slides; the board deactivates only after the 0.5 s slide ends.
        moveXTween.Kill();
        moveXTween = transform.DOMoveX(ClinicGameGlobal.Instance.HalfScreenWidth_World + 6.5f, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            onHideFinished?.Invoke();
        });
    }
}
