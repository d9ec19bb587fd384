/*
 * The eye dropper the player drags over the character's eyes. Each drag frame, OnDrag_Hit tests
 * its HitColl child against the left eye collider, then the right, ignoring Z. On entering an
 * enabled eye it tilts to 90 degrees over 0.5 s and then reports a drop to RedEye_Chara. After a
 * release the dropper goes back under the hand. For beginners, a drag hint toward the right eye
 * appears when the player is idle.
 */
using DG.Tweening;
using UnityEngine;


public class RedEye_DropEyes : DragStuff
{
    private DG.Tweening.Tweener rotateTween;
    private Collider2D hitColl2D;
    /// <summary>
    /// The eye the dropper is over. A drop starts only when this changes to an enabled eye, and
    /// RedEye_Chara sets it back to none when a drop animation completes.
    /// </summary>
    public RedEyeGlobal.HitEyeType hitEyeType;
    private bool isDraging;
    private bool finishedADrop;
    private Tween delayHintLeadTween;


    protected override void Init()
    {
        hitColl2D = FindHelper.FindChild<Collider2D>(transform,"HitColl");

        DG.Tweening.DOVirtual.DelayedCall(1f, () =>
        {
            //开始第一题若无动作会执行教学
            if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead && !isDraging)
            {
                MonoSingleton<BeginnerLead>.Instance.backBtn.gameObject.SetActive(false);
                MonoSingleton<BeginnerLead>.Instance.StartDragHint(dragColl.bounds.center, MonoSingleton<RedEyeGlobal>.Instance.chara.rEye_Coll2D.bounds.center);
            }
        });
    }

    protected override void StartDrag()
    {
        // Cancels a hint still waiting from DropFinished.
        delayHintLeadTween.Kill();

        transform.SetParent(MonoSingleton<RedEyeGlobal>.Instance.transform);
        MonoSingleton<RedEyeGlobal>.Instance.hand.HideHand();

        //正在拖拽时停止教学动画
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
        {
            MonoSingleton<BeginnerLead>.Instance.EndDragHint();
        }
        isDraging = true;
    }

    protected override void DropThis()
    {
        base.DropThis();

        isDraging = false;
    }

    protected override void OnDrag_Hit()
    {
        //碰撞检测
        if (MyUtil.Intersects_IgnoreZ(hitColl2D.bounds, MonoSingleton<RedEyeGlobal>.Instance.chara.lEye_Coll2D.bounds))
        {
            // The left eye is tested first, so when the hit box overlaps both eyes the left eye
            // wins.
            if (MonoSingleton<RedEyeGlobal>.Instance.chara.lEye_Coll2D.enabled && hitEyeType != RedEyeGlobal.HitEyeType.lEye)//碰到左眼
            {
                rotateTween.Kill();
                rotateTween = transform.DORotate(new Vector3(0, 0, 90),0.5f).OnComplete(()=>
                 {
                     MonoSingleton<RedEyeGlobal>.Instance.chara.EyeDrops_LEye(transform.position);
                     finishedADrop = true;
                 });
            }
            hitEyeType = RedEyeGlobal.HitEyeType.lEye;
        }
        else if (MyUtil.Intersects_IgnoreZ(hitColl2D.bounds, MonoSingleton<RedEyeGlobal>.Instance.chara.rEye_Coll2D.bounds))//碰到右眼
        {
            if (MonoSingleton<RedEyeGlobal>.Instance.chara.rEye_Coll2D.enabled && hitEyeType != RedEyeGlobal.HitEyeType.rEye)
            {
                rotateTween.Kill();
                rotateTween = transform.DORotate(new Vector3(0, 0, 90), 0.5f).OnComplete(() =>
                {
                    MonoSingleton<RedEyeGlobal>.Instance.chara.EyeDrops_REye(transform.position);
                    finishedADrop = true;
                });
            }
            hitEyeType = RedEyeGlobal.HitEyeType.rEye;
        }
        else
        {
            // Leaving both eyes kills a tilt in progress without completing it. A drop is
            // therefore reported only if the dropper stays over the eye for the full 0.5 s.
            if (hitEyeType != RedEyeGlobal.HitEyeType.none)
            {
                rotateTween.Kill();
                transform.DORotate(Vector3.zero, 0.2f);
            }
            hitEyeType = RedEyeGlobal.HitEyeType.none;
        }
    }

    protected override void DropFinished()
    {
        // Only the collider is turned back on and canDrag keeps its value, so after ForceDropDown
        // the grab handlers still return early.
        dragColl.enabled = true;
        // Returns under the hand's transform rather than a stored parent.
        transform.SetParent(MonoSingleton<RedEyeGlobal>.Instance.hand.transform);
        rotateTween.Kill();
        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;

        DG.Tweening.DOVirtual.DelayedCall(1f, () =>
        {
            if (MonoSingleton<RedEyeGlobal>.Instance.chara.DecideDropEyesFinished())//如果已经完成了题目的滴眼就不生成手了
            {
                MonoSingleton<RedEyeGlobal>.Instance.hand.gameObject.SetActive(false);
            }
            else
            {
                MonoSingleton<RedEyeGlobal>.Instance.hand.ShowHand();
            }
        });

        // The first completed drop sets finishedADrop, so the idle hint is scheduled only until
        // then.
        if (!finishedADrop)
        {
            delayHintLeadTween = DG.Tweening.DOVirtual.DelayedCall(2f, () =>
            {
                //若无动作会执行教学
                if (!isDraging && MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
                {
                    MonoSingleton<BeginnerLead>.Instance.StartDragHint(dragColl.bounds.center, MonoSingleton<RedEyeGlobal>.Instance.chara.rEye_Coll2D.bounds.center);
                }
            });
        }
    }
}
