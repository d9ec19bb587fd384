/*
 * Slides a hand holding a tool in from the right of the screen and out again, and shakes it every
 * 7 seconds while shown. InitHand computes the shown position, parks the hand past it and slides
 * it in. HideHand stops the shake and straightens the hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Stomach_Hand : MonoBehaviour
{
    public float hideHandAddX = 5;

    Vector3 showHandPos_W;
    Tweener moveTween;
    Tweener rotateHandTween;

    public void InitHand()
    {
        Transform alighting = FindHelper.FindChild(transform, "Alighing");
        // Shifts the hand so its Alighing child lands at world x HalfScreenWidth_World. For
        // example, a hand at 2 with the child at 3 and a half width of 8 gives 2 + 8 - 3 = 7.
        showHandPos_W = new Vector3(transform.position.x + MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World - alighting.position.x, transform.position.y, transform.position.z);
        transform.position = showHandPos_W + Vector3.right * hideHandAddX;
        gameObject.SetActive(true);
        ShowHand();
    }

    public void ShowHand(CallBack showed = null)
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.showhand);

        moveTween.Kill();
        moveTween = transform.DOMoveX(showHandPos_W.x, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            showed?.Invoke();
        });

        // A coroutine cannot start on an inactive object, so the shake starts only when the hand
        // is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("ShakeHand");
        }
    }
    public void HideHand(CallBack onHided = null)
    {
        moveTween.Kill();
        moveTween = transform.DOMoveX(showHandPos_W.x + hideHandAddX, 0.5f).OnComplete(() =>
        {
            onHided?.Invoke();
        });
        // Stopped by name because it was started by name.
        StopCoroutine("ShakeHand");

        rotateHandTween.Kill();
        transform.localRotation = Quaternion.identity;
    }

    IEnumerator ShakeHand()
    {
        while (true)
        {
            yield return new WaitForSeconds(7);
            rotateHandTween.Kill();
            // Four yoyo loops of 0.5 s tilt the hand to -5 degrees and back twice, about 2 s in
            // all, before the loop waits 7 s again.
            rotateHandTween = transform.DOLocalRotate(new Vector3(0, 0, -5), 0.5f).SetEase(Ease.InOutSine).SetLoops(4, LoopType.Yoyo);
        }
    }
}
