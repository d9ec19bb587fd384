/*
 * Slides the tool panel between a parked spot 5 world units beyond the left screen edge and the
 * edge itself. ReShowBanshi sets the parked position once, then either hides and re-shows an
 * active panel or shows an inactive one.
 */
using UnityEngine;
using DG.Tweening;

public class RedEye_YanZhaoBanshi : MonoBehaviour
{
    bool isInit;
    Tweener moveXTween;
    private void Init()
    {
        transform.position = new Vector3(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World - 5, transform.position.y, transform.position.z);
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
        // Each tween kills the previous one first. A hide that is still running is therefore
        // killed before its OnComplete can deactivate a panel that was just shown again.
        moveXTween = transform.DOMoveX(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World, 1).SetEase(Ease.InOutBack);
    }
    public void HideBanshi(CallBack onHideFinished = null)
    {
        moveXTween.Kill();
        moveXTween = transform.DOMoveX(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World - 5, 0.5f).OnComplete(()=> 
        {
            gameObject.SetActive(false);
            onHideFinished?.Invoke();
        });
    }
}
