/*
 * Shows a temperature bar by tweening the height of the temperature sprite. Init must run before
 * SetWen so that the starting height is read.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_TiWenJi_Show : MonoBehaviour
{
    private SpriteRenderer temper_SR;
    public float nowTemper = 1;

    Tween scaleTween;
    public void Init()
    {
        temper_SR = FindHelper.FindChild<SpriteRenderer>(transform, "temperature");
        nowTemper = temper_SR.size.y;
    }

    public void SetWen(float minusTemper = 0.335f)
    {
        nowTemper -= minusTemper;

        // Killing the old tween lets quick repeated calls start from the bar's current height
        // rather than overlapping.
        scaleTween.Kill();
        scaleTween = DOTween.To(delegate () {

            return temper_SR.size.y;

        }, delegate (float temp) {

            temper_SR.size = new Vector2(temper_SR.size.x, temp);

        }, nowTemper, 0.5f);
    }
}
