/*
 * Rope vessel that tweens a dropped character onto the rope, tilted and holding on from the side
 * it came from.
 */
using DG.Tweening;
using UnityEngine;

public class Vessel_Rope : Vessel
{
    public float duration = 0.3f;
    public override void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
        // The drop height is clamped between the local y of child 1 and child 0, so child 1 must
        // be the lower end, and x snaps to child 0.
        Vector3 stan = new Vector3(transform.GetChild(0).localPosition.x, Mathf.Clamp(tran.localPosition.y, transform.GetChild(1).localPosition.y, transform.GetChild(0).localPosition.y), transform.GetChild(0).localPosition.z);
        Character chara = tran.GetComponent<Character>();
        
        // Left of the rope: tilt +22 degrees, move to x -0.15 and raise the right arm, killing its
        // old tween first so the two don't fight.
        if (tran.localPosition.x < stan.x)
        {
            chara.rotateTween = tran.DOLocalRotate(new Vector3(0, 0, 22), duration);
            chara.move_Tween = tran.DOLocalMove(new Vector3(-0.15f, stan.y, tran.localPosition.z), duration);
            chara.rArm_Tween.Kill();
            chara.rArm_Tween = chara.rArm_Hand.transform.DOLocalRotate(new Vector3(0, 0, 80), duration);
        }
        else
        {
            chara.rotateTween = tran.DOLocalRotate(new Vector3(0, 0, -22), duration);
            chara.move_Tween = tran.DOLocalMove(new Vector3(0.15f, stan.y, tran.localPosition.z), duration);
            chara.lArm_Tween.Kill();
            chara.lArm_Tween = chara.lArm_Hand.transform.DOLocalRotate(new Vector3(0, 0, -80), duration);
        }
    }
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, setting these
    /// defaults.
    /// </summary>
    protected virtual void Reset()
    {
        Mytitle = _MyTitleEnum.justCharacter;
        onlyInclude = true;
        putInEase = Ease.Unset;
    }
}
