/*
 * Item that sways while idle and rises when removed. Idle starts a coroutine that waits a random
 * 0–2 s, then every five seconds chains rotations: to 10°, a yoyo to -10° and back, then to zero,
 * 3.2 s in all. BaMoGu stops that loop, swaps its first child for its own SpriteRenderer, moves up
 * two units in half a second and then calls onDone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public  class Ear_MoGuItem : MonoBehaviour
{

    public Transform niePoint;

    Tweener rotateTween;
	/***************************************************************/
	public void Idle()
    {
        StartCoroutine("IdleAnim");
    }

    IEnumerator IdleAnim()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 2f));
        while (true)
        {
            rotateTween = transform.DOLocalRotate(new Vector3(0, 0, 10), 0.8f).OnComplete(delegate {
                rotateTween = transform.DOLocalRotate(new Vector3(0, 0, -10), 0.8f).
                SetEase(Ease.InOutQuad).SetLoops(2, LoopType.Yoyo).
                OnComplete(delegate {
                    rotateTween = transform.DOLocalRotate(Vector3.zero, 0.8f);
                });
            });
            yield return new WaitForSeconds(5f);
        }
    }

    public void BaMoGu(CallBack onDone = null)
    {
        StopCoroutine("IdleAnim");
        // Kill(false) leaves the rotation wherever the tween had reached, without finishing it.
        rotateTween.Kill(false);

        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<SpriteRenderer>().enabled = true;
        transform.DOLocalMove(transform.localPosition + new Vector3(0, 2, 0), 0.5f).SetEase(Ease.Linear).
            OnComplete(delegate {
                onDone?.Invoke();
            });
    }
	/***************************************************************/

}
