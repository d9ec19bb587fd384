/*
 * A draggable medicine tool for the swelling stage. When pressed, it is reparented to CiGlobal,
 * straightened to scale 1 with no rotation, hides the helper hand and starts the towel sound.
 * While the tool is held, OnDrag_Hit shrinks every swelling it overlaps and fades in qianDirtySR.
 * A swelling that falls below scale 0.2 is reported to Ci_HurtHand. Dropping the tool stops the
 * sound. DropFinished puts the tool back under its original parent with its saved rotation, scale
 * and position, then shows the helper hand one second later.
 */
using DG.Tweening;
using UnityEngine;
using int64 = System.Int64;
using uint64 = System.UInt64;
using math = Unity.Mathematics.math;
using quaternion = Unity.Mathematics.quaternion;
using Random = UnityEngine.Random;

public class Ci_Medic : DragStuff
{
    /// <summary>
    /// 要逐渐显示的鬼畜脏东西
    /// </summary>
    public SpriteRenderer qianDirtySR;

    /// <summary>
    /// These are saved in Init so that DropFinished can return the tool to its original place.
    /// </summary>
    private Transform startPar;
    private Quaternion startRotate;
    private Vector3 startScale;
    
    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = transform.parent;
        startRotate = transform.localRotation;
        startScale = transform.localScale;
        MyUtil.SetColorA(qianDirtySR, 0);
    }
    
    protected override void OnMouseDown()
    {
        if (canDrag == false)
        { 
            return;
        }
        
        // Records the world-space offset between the tool and the cursor at the moment of the
        // press.
        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        offset = transform.position - mousePos_W;
        
        StartDrag();
        // Raises the sorting order so the tool draws above the scene while it is dragged.
        sortingGroup.sortingOrder = dragSortingOrder;
        canPlayDropDownSound = true;
    }
    
    protected override void  StartDrag()
    {
        transform.SetParent(MonoSingleton<CiGlobal>.Instance.transform);
        transform.DOScale(1, 0.2f);
        transform.DOLocalRotate(Vector3.zero, 0.2f);
        
        MonoSingleton<CiGlobal>.Instance.hand.HideHand();
        
        // Stops any sound still held from an earlier press, so that only one sound source is kept.
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.towel, false, true);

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
        // Resets the fade so the next drag starts with qianDirtySR invisible again.
        MyUtil.SetColorA(qianDirtySR, 0);

        DOVirtual.DelayedCall(1, () =>
        {
            MonoSingleton<CiGlobal>.Instance.hand.ShowHand();
        });
    }

    protected override void OnDrag_Hit()
    {

        for (int i = 0; i < MonoSingleton<CiGlobal>.Instance.hurtHand.zhong_SR.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<CiGlobal>.Instance.hurtHand.zhong_SR[i].bounds, hitColl.bounds))
            {
                SpriteRenderer curDirtySR = MonoSingleton<CiGlobal>.Instance.hurtHand.zhong_SR[i];
                Transform sr_T = curDirtySR.transform;
                // A swelling at scale 1 shrinks 0.5 per second of overlap, so it takes about 1.6
                // seconds to fall below 0.2.
                sr_T.localScale -= Vector3.one * 0.5f * Time.deltaTime;

                // Each overlapping swelling adds 0.2 alpha per second, so the fade runs faster
                // while the tool covers several swellings.
                MyUtil.SetColorA(qianDirtySR,qianDirtySR.color.a + 0.2f * Time.deltaTime);
                
                if (sr_T.localScale.x < 0.2f)
                {
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect,
                        curDirtySR.transform.position);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
                    // Pins the scale at 0.2. Because FinishedAZhong removes this entry, the entry
                    // that moves into slot i is not checked until the next frame.
                    sr_T.localScale = Vector3.one * 0.2f;
                    MonoSingleton<CiGlobal>.Instance.hurtHand.FinishedAZhong(curDirtySR,this);
                }
            }
        }
    }
}
