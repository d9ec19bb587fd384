using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 引导点击的手
/// </summary>
public class HintHand : MonoBehaviour
{
    public ParticleSystem Click_Partic;
    public Transform hand_Tf;

    private Tweener handRotateTween;
    private Coroutine clickCoro;

    /// <summary>
    /// 松手动画
    /// </summary>
    /// <param name="delayDown">按压后延迟时间，用于拖拽动画表示</param>
    public void HandsDown(float delayDown, bool showClickEffect)
    {
        // The previous rotation is killed so a down and an up tween never fight over the hand. The
        // hand starts tilted -20° and straightens out after delayDown.
        handRotateTween.Kill();
        hand_Tf.gameObject.SetActive(true);
        hand_Tf.localEulerAngles = new Vector3(0, 0, -20);
        handRotateTween = hand_Tf.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InQuad).SetDelay(delayDown)
        .OnComplete(() =>
        {
            if (showClickEffect)
            {
                Click_Partic.Play();
            }
        });
    }

    /// <summary>
    /// 抬手动画
    /// </summary>
    /// <param name="delayUp">抬手后延迟时间，用于拖拽动画</param>
    public void HandsUp(float delayUp, CallBack onUped)
    {
        // The hand is snapped upright before tilting back to -20°. onUped runs only if this tween
        // completes and is not killed.
        handRotateTween.Kill();
        hand_Tf.localEulerAngles = new Vector3(0, 0, 0);
        handRotateTween = hand_Tf.DOLocalRotate(new Vector3(0, 0, -20), 0.3f).SetDelay(delayUp).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            onUped?.Invoke();
        });
    }

    /// <summary>
    /// 单次点击动画
    /// </summary>
    public void ClickHint()
    {
        // Only one loop runs at a time: a loop still running is stopped before the new one starts.
        if (clickCoro != null) { CoroutineUtils.StopCorounine_z(clickCoro); }
        clickCoro = CoroutineUtils.StartCoroutine_z(ClickIEnumer());
    }

    public void StopClickHint()
    {
        if (clickCoro != null) { CoroutineUtils.StopCorounine_z(clickCoro); }
        handRotateTween.Kill();
        hand_Tf.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// One cycle lasts 1.8 s: the hand presses with a click effect, holds, lifts, and the cycle
    /// repeats until it is stopped.
    /// </summary>
    IEnumerator ClickIEnumer()
    {
        while (true)
        {
            hand_Tf.gameObject.SetActive(true);
            HandsDown(0.2f, true);

            yield return new WaitForSeconds(1f);

            HandsUp(0, () =>
            {
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    return;
                });
            });

            yield return new WaitForSeconds(0.8f);
        }
    }

    // The loop runs on the shared coroutine object, so it is stopped with this hand.
    void OnDestroy()
    {
        if (clickCoro != null) { CoroutineUtils.StopCorounine_z(clickCoro); }
    }

    void Reset()
    {
        Click_Partic = FindHelper.FindChild<ParticleSystem>(transform, "ClickHint");
        hand_Tf = FindHelper.FindChild(transform, "Hand");
    }
}
