/*
 * Base for containers that goods are put into. InVessel records this vessel's 2D collider on the
 * goods and passes them to PutInSth. If that returns a transform, that item is sent away as
 * howDoWenSetFull says, and onVesselFull is raised before HowDoInVessel runs. HitSth_Drag is
 * called again and again during a drag hit: the first call runs InHitSth_Drag and starts a
 * coroutine, which runs RemoveHitSth_Drag once 0.5 s pass without another call.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 表示玩家在容纳器里面，把某物品发给上层borad
/// </summary>
public class Vessel : MyTitle
{

    bool counting = false;
    float leftTime;

    public virtual void InVessel(Transform tran)
    {
        InVessel(tran, tran.position);
    }

    public virtual void InVessel(Transform tran, Vector3 dropPos)
    {
        Goods fromTran_Goods = tran.GetComponent<Goods>();
        fromTran_Goods.wasInVessels.Add(GetComponent<Collider2D>());
        Transform outTransform = PutInSth(fromTran_Goods);
        if (outTransform)
        {
            Goods outTran_Goods = outTransform.GetComponent<Goods>();
            outTran_Goods.OutVesselAnim();
            switch (howDoWenSetFull)
            {
                case SetFull.useGroundLine:
                    MonoSingleton<MyGroundLine>.Instance.DropDown(outTransform);
                    break;
                case SetFull.useEndPos:
                    // z is set to endPos.y here and in the DOMove below, so the item's depth
                    // matches its landing height.
                    outTransform.position = new Vector3(outTransform.position.x, outTransform.position.y, endPos.y);
                    if (endPos.y < outTransform.transform.position.y)
                    {
                        outTran_Goods.moveX_Tween = outTransform.DOMoveX(endPos.x, 0.3f);
                        // Fall time grows with the square root of the drop height. Falling 4 units
                        // gives sqrt(4)/2 = 1 s, and FallDown gets 0.3 s.
                        float distance = Mathf.Sqrt(outTransform.transform.position.y - endPos.y)/2;
                        outTran_Goods.moveY_Tween = outTransform.DOMoveY(endPos.y, distance).SetEase(Ease.OutBounce);
                        outTran_Goods.FallDown(distance*0.3f);
                    }
                    else
                    {
                        outTran_Goods.move_Tween = outTransform.DOMove(new Vector3(endPos.x, endPos.y, endPos.y), 0.2f);
                    }
                    break;
                case SetFull.toOtherBox:
                    outTran_Goods.HitVessel();
                    break;
            }
            onVesselFull?.Invoke(outTransform);
        }
        HowDoInVessel(tran, dropPos);
    }
    /// <summary>
    /// 用于执行碰撞之后要做的事情
    /// </summary>
    /// <param name="tran"></param>
    public virtual void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
        MonoSingleton<HitSth>.Instance._HitRock(tran.GetComponent<Collider>(), dropPos, this, out _);
    }
    public void HitSth_Drag()
    {
        // Each call pushes the deadline back to 0.5 s, so the remove hook fires 0.5 s after the
        // last hit, not the first.
        leftTime = 0.5f;
        if (!counting)
        {
            InHitSth_Drag();
            StartCoroutine(HitCountDown());
            counting = true;
        }
    }
    public virtual void InHitSth_Drag()
    {
    }
    public virtual void RemoveHitSth_Drag()
    {
    }
    IEnumerator HitCountDown()
    {
        while (true)
        {
            leftTime -= Time.deltaTime;
            // The coroutine waits a frame before checking, so the countdown always spans at least
            // one frame.
            yield return null;
            if (leftTime <= 0)
            {
                RemoveHitSth_Drag();
                counting = false;
                break;
            }
        }
    }
}
