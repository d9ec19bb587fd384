/*
 * A vessel that turns and scales each added item to its first child's local rotation and scale
 * over 0.2 s, first killing any such tweens still running. Reset sets maxCount and pointCount to 1
 * and onlyInclude to true.
 */
using UnityEngine;
using DG.Tweening;

public class Vessel_PRS : Vessel
{
    Transform point_Tf;
    protected override void Start()
    {
        base.Start();
        point_Tf = transform.GetChild(0);
        onChildAdded.AddListener((inGoods) =>
        {
            inGoods.rotateTween.Kill();
            inGoods.scaleTween.Kill();
            inGoods.rotateTween = inGoods.transform.DOLocalRotate(point_Tf.localEulerAngles, 0.2f);
            inGoods.scaleTween = inGoods.transform.DOScale(point_Tf.localScale, 0.2f);
        });
    }
    protected virtual void Reset()
    {
        maxCount = 1;
        pointCount = 1;
        onlyInclude = true;
    }
}
