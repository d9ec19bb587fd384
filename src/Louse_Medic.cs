/*
 * Runs a medicine tool that grows to scale 1 and straightens when picked up and plays a sound
 * while dragged. Each frame it fades the zhong sprites that overlap its collider and raises
 * qianDirtySR's alpha. Finished sprites are reported to LouseGlobal. On drop it restores its start
 * parent, rotation, scale and position and hides qianDirtySR again.
 */
using DG.Tweening;
using UnityEngine;

public class Louse_Medic : DragStuff
{
    public SpriteRenderer qianDirtySR;
    private Transform startPar;
    private Quaternion startRotate;
    private Vector3 startScale;
    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = transform.parent;
        startRotate = transform.localRotation;
        startScale = transform.localScale;
        // qianDirtySR starts invisible and is reset on every drop.
        MyUtil.SetColorA(qianDirtySR, 0);
    }

    protected override void OnMouseDown()
    {
        if (!canDrag)
            return;
        mousePos_W = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the pointer's offset so the tool does not jump to the cursor.
        offset = transform.position - mousePos_W;
        StartDrag();
        sortingGroup.sortingOrder = dragSortingOrder;
        canPlayDropDownSound = true;
    }

    protected override void StartDrag()
    {
        transform.SetParent(LouseGlobal.Instance.transform);
        // These tweens are not stored, so nothing kills them.
        transform.DOScale(1,0.2f);
        transform.DOLocalRotate(Vector3.zero,0.2f);
        LouseGlobal.Instance.hand.HideHand();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }

        sourceItem = AudioManager.Instance.PlaySound(SoundType.towel,false, true);
    }

    protected override void DropThis()
    {
        base.DropThis();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);

        transform.SetParent(startPar);
        transform.localRotation = startRotate;
        transform.localScale = startScale;
        transform.localPosition = startLocalPos;
        MyUtil.SetColorA(qianDirtySR, 0);
        DOVirtual.DelayedCall(1, () => { LouseGlobal.Instance.hand.ShowHand(); });
    }

    protected override void OnDrag_Hit()
    {
        //所有人身上的血癣
        for (int i = 0; i < LouseGlobal.Instance.zhong_SR.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(LouseGlobal.Instance.zhong_SR[i].bounds, hitColl.bounds))
            {
                SpriteRenderer SR = LouseGlobal.Instance.zhong_SR[i];
                Color c = SR.color;
                MyUtil.SetColorA(SR, c.a - 0.5f * Time.deltaTime);
                // Rises 0.2 per second for each overlapping sprite.
                MyUtil.SetColorA(qianDirtySR, qianDirtySR.color.a + 0.2f * Time.deltaTime);
                // Strict check on the alpha from before this frame's fade; from 1 it takes a
                // little over 1.4 s.
                if (c.a < 0.3f)
                {
                    SR.color = Color.clear;
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(ClinicGameGlobal.Instance.StarColor_Effect,
                        SR.transform.position);
                    AudioManager.Instance.PlaySound(SoundType.starEffect);
                    SR.gameObject.SetActive(false);
                    LouseGlobal.Instance.FinishedAZhong(SR, this);
                    // Ends the scan after one sprite is finished.
                    return;
                }
            }
        }
    }
}
