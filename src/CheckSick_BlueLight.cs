 /*
  * Moves a blue light back and forth along local x while its first child pulses in width, then
  * eases the light back to where it started. Start records the home x and collapses the child's x
  * scale to 0, StartMove loops both tweens, and EndMove kills them and sends the light home.
  */
 using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class CheckSick_BlueLight : MonoBehaviour
{
    public float moveEndLocalPosX;
    public float duration;
    private float moveStartLocalPosX;
    private float startScaleX;
    Transform light_Tf;
    Tweener moveXTween;
    Tweener scaleXTween;

    void Start ()
    {
        moveStartLocalPosX = transform.localPosition.x;
        light_Tf = transform.GetChild(0);
        startScaleX = light_Tf.localScale.x;
        light_Tf.localScale = new Vector3(0,light_Tf.localScale.y,light_Tf.localScale.z);
    }

    public void StartMove ()
    {
        moveXTween =transform.DOLocalMoveX(moveEndLocalPosX,duration).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        scaleXTween = light_Tf.DOScaleX(startScaleX,0.8f).SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo);
    }

    public void EndMove ()
    {
        moveXTween.Kill(false);
        scaleXTween.Kill(false);
        // Return time scales with the distance left to home: home 0, end 4, duration 2 and current
        // x 3 give 3 / 4 × 2 = 1.5 seconds. moveEndLocalPosX must differ from the home x, since
        // their distance is the divisor.
        float tempDuration = Mathf.Abs(moveStartLocalPosX - transform.localPosition.x)/ Mathf.Abs(moveEndLocalPosX - moveStartLocalPosX) * duration;
        moveXTween = transform.DOLocalMoveX(moveStartLocalPosX,tempDuration).SetEase(Ease.Linear);
    }
}
