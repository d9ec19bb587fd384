/*
 * A draggable ice bag. Dropped on the character's eTou collider, it snaps into the iceBag child
 * there, waits, fades the eTou sprite, then slides off and reports FinishedIceBag. Dropped
 * anywhere else, it falls back to the base drop.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_IceBag : DragStuff
{
    private Transform startPar;
    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();
    }

    protected override void DropThis()
    {
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<ColdGlobal>.Instance.chara.eTou_Coll2D.bounds, hitColl.bounds))
        {
            transform.SetParent(MonoSingleton<ColdGlobal>.Instance.chara.eTou_Coll2D.transform.Find("iceBag"));
            transform.DOLocalMove(Vector3.zero, 0.5f);
            transform.DOLocalRotate(Vector3.zero, 0.5f);

            // Timeline after a hit: a 0.5-second snap, a 1.5-second delay counted from the drop, a
            // 0.5-second fade, then the sound and MoveOutScreen.
            DOVirtual.DelayedCall(1.5f, delegate() {

                MonoSingleton<ColdGlobal>.Instance.chara.eTou_Coll2D.GetComponent<SpriteRenderer>().DOFade(0,0.5f).OnComplete(delegate() {

                   
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.icebag);
                    MoveOutScreen();
                });

            }, true);

            return;
        }
        base.DropThis();
    }

    protected override void DropFinished()
    {

        SetCanDrag(true);
        transform.SetParent(startPar);

        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;

        DOVirtual.DelayedCall(1, delegate ()
        {
            MonoSingleton<ColdGlobal>.Instance.hand.ShowHand();
        }, true);
    }

    protected override void OnDrag_Hit()
    {
    }

    public void MoveOutScreen()
    {
        // The target is local to the iceBag parent, and the base drop runs only after this slide.
        transform.DOLocalMove(new Vector3(3, 1, 0), 0.5f).OnComplete(delegate () {

            base.DropThis();

        });
        // Runs at once, without waiting for the slide to finish.
        MonoSingleton<ColdGlobal>.Instance.FinishedIceBag();
    }
}
