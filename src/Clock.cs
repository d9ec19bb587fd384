/*
 * Slides a clock in from the right, runs the DOTween tweens with id "time" for a set duration,
 * then slides it out. The shown position is computed lazily on first show.
 */
using DG.Tweening;
using UnityEngine;

public class Clock : MonoBehaviour
{
    public float hideAddX = 5;
    private Vector3 showPos_W;
    private Tweener moveTween;

    bool isInit;

    void Init()
    {
        var alighting = FindHelper.FindChild(transform, "Alighing");
        // The shown x puts the "Alighing" child on the right screen edge, shifted by half the
        // screen width minus that child's x; hiding moves it hideAddX further right.
        showPos_W = new Vector3(transform.position.x + ClinicGameGlobal.Instance.HalfScreenWidth_World - alighting.position.x, transform.position.y, transform.position.z);
        transform.position = showPos_W + Vector3.right * hideAddX;

        isInit = true;
    }

    public void ShowClock(CallBack showed = null)
    {
        if (!isInit)
        {
            Init();
        }

        gameObject.SetActive(true);
        // The previous move is killed first, so a show and a hide never run at once.
        moveTween.Kill();
        moveTween = transform.DOMoveX(showPos_W.x, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            showed?.Invoke();
        });
    }

    public void HideClock(CallBack onHided = null)
    {
        moveTween.Kill();
        moveTween = transform.DOMoveX(showPos_W.x + hideAddX, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            onHided?.Invoke();
        });
    }

    public void ShowAndCountTime(float duration, CallBack call = null)
    {
        // The "time" tweens are rewound, played after the slide-in and paused after duration. The
        // clock hides 0.5 s later, and call runs without waiting for the hide.
        DOTween.Rewind("time", true);

        ShowClock(() =>
        {
            AudioManager.Instance.PlaySound(SoundType.clock);
            DOTween.PlayForward("time");
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                DOTween.Pause("time");
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    HideClock();
                    call?.Invoke();
                }, 0.5f));
            }, duration));
        });
    }
}
