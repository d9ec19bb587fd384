/*
 * A vessel with a lid child named Gaizi. A drag hit opens the lid, and Vessel's countdown closes
 * it once the hits stop. InVessel swallows a dropped item: it moves the item to the first child's
 * position, shrinks it to nothing, then closes the lid and fires the item's OnInTrash.
 */
using UnityEngine;
using DG.Tweening;

public class Trash : Vessel
{
    Transform gaizi;
    public override void InHitSth_Drag()
    {
        gaizi = transform.Find("Gaizi");
        if (gaizi != null)
        {
            if (gaizi.localPosition.y != 0.3f)
            {
                gaizi.DOLocalMoveY(0.3f, 0.2f);
            }
        }
    }
    public override void RemoveHitSth_Drag()
    {
        // gaizi is only looked up in InHitSth_Drag, so before the first drag hit this does
        // nothing.
        if (gaizi != null)
        {
            if (gaizi.localPosition.y == 0.3f)
            {
                gaizi.DOLocalMoveY(0f, 0.2f);
            }
        }
    }
    public override void InVessel(Transform tran, Vector3 dropPos)
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.PutInTrash, true, false);
        tran.GetComponent<Goods>().wasInVessels.Add(GetComponent<Collider2D>());
        tran.GetComponent<Goods>().moveY_Tween = tran.transform.DOMoveY(transform.GetChild(0).position.y, 0.5f);
        tran.GetComponent<Goods>().moveX_Tween = tran.transform.DOMoveX(transform.GetChild(0).position.x, 0.3f);
        // The item's Collider is disabled here, and nothing below turns it back on.
        tran.GetComponent<Collider>().enabled = false;
        // The shrink starts 0.3 s in, when the x move ends, and finishes at 0.8 s, after the 0.5 s
        // y move. So killing those tweens afterwards stops nothing that is still running.
        tran.transform.DOScale(0f, 0.5f).SetDelay(0.3f).OnComplete(() =>
        {
            tran.GetComponent<Goods>().moveY_Tween.Kill();
            tran.GetComponent<Goods>().moveX_Tween.Kill();
            if (transform.Find("Gaizi") != null)
                transform.Find("Gaizi").DOLocalMoveY(0f, 0.2f).SetDelay(0.5f);
            tran.GetComponent<Goods>().OnInTrash?.Invoke();
        });
    }
    void Reset()
    {
        Mytitle = _MyTitleEnum.trash;
        pointCount = 1;
        putInEase = Ease.OutCubic;
    }
}
