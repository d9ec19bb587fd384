/*
 * Moves a louse between points from Louse_MoveRange at swimSpeed and bobs it while idle between
 * moves. The loop starts on enable and stops on PauseSwimming or deactivation.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Louse_LouseMove : MonoBehaviour
{
    public float swimSpeed = 2;
    public float idleMoveY = 0.1f;
    public Louse_MoveRange fishMoveRange;
    private Tweener moveTween;
    private Tweener idleTween;

    private void OnEnable()
    {
        StartCoroutine("Swimming");
    }

    /// <summary>
    /// Unity stops the coroutine on deactivation, but the looping bob tween must be killed here.
    /// </summary>
    private void OnDisable()
    {
        idleTween.Kill();
    }

    public void PauseSwimming()
    {
        idleTween.Kill();
        StopCoroutine("Swimming");
    }

    private IEnumerator Swimming()
    {
        moveTween.Kill();
        while (true)
        {
            Vector3 movePoint = fishMoveRange.GetNextPoint();
            movePoint = new Vector3(movePoint.x, movePoint.y, transform.position.z);
            // Example: a 4-unit move at speed 2 takes 2 s.
            float time = Vector2.Distance(transform.position, movePoint) / (swimSpeed);
            //用于面朝方向
            transform.LookAt(movePoint);
            idleTween.Kill();
            moveTween = transform.DOMove(movePoint, time).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(time);

            //发呆时间为[0.7f,1.2f)的随机时间
            float idleTime = Random.Range(0.7f, 1.2f);
            // An endless yoyo bob of idleMoveY with a random start delay; it is killed at the next
            // move.
            idleTween = transform.DOMoveY(transform.position.y + idleMoveY, idleTime).SetDelay(Random.Range(0, 0.3f))
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            yield return new WaitForSeconds(idleTime);
        }
    }
}
