/*
 * Runs a scan animation whenever a Goods item is added to this vessel. The item turns to match the
 * vessel's first child, boned_Tf appears, and after a 0.5 delay boned_Tf and CT_Tf glide to their
 * end positions and back. The collider stays off until the CT_Tf tween completes, and removing the
 * item hides boned_Tf.
 */
using DG.Tweening;
using UnityEngine;

public class CT_Vessel : Vessel
{
    public Vector3 bonedEndPos_Local;

    public Transform boned_Tf;

    public Vector3 CTEndPos_Local;

    public Transform CT_Tf;

    private Collider2D coll2D;

    protected override void Start()
    {
        base.Start();
        coll2D = GetComponent<Collider2D>();
        onChildAdded.AddListener(delegate(Goods inGoods)
        {
            // Killing the old rotate tween first keeps two rotations from fighting over the same
            // transform.
            inGoods.rotateTween?.Kill();
            inGoods.rotateTween = inGoods.transform.DORotate(base.transform.GetChild(0).localEulerAngles, 0.4f);
            boned_Tf.gameObject.SetActive(true);
            coll2D.enabled = false;
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate
            {
                // Two 3-second yoyo loops move out and back, 6 seconds in all. OnComplete fires
                // only after both, so the collider comes back about 6.5 seconds after the item
                // arrives.
                boned_Tf.DOLocalMove(bonedEndPos_Local, 3f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
                CT_Tf.DOLocalMove(CTEndPos_Local, 3f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear)
                    .OnComplete(delegate
                    {
                        coll2D.enabled = true;
                    });
            }, 0.5f));
        });
        onChildRemoved.AddListener(delegate
        {
            boned_Tf.gameObject.SetActive(false);
        });
    }

    private void Reset()
    {
        Mytitle = _MyTitleEnum.justCharacter;
        maxCount = 1;
        itemCount = 1;
        onlyInclude = true;
    }
}
