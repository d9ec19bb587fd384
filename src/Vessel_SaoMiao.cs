/*
 * Acts as a vessel that reacts to goods entering and leaving. When an item is added, it shows the
 * listed objects and raises moveUpTf, which then bobs forever. When an item is removed, it hides
 * them and lowers moveUpTf back to where it started. Only one tween at a time lives in moveTween,
 * and each event kills the current one before starting another.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Vessel_SaoMiao : Vessel
{
    public List<GameObject> needOpenObjs = new List<GameObject>();
    public Transform moveUpTf;
    public float moveUpTflocalY;
    private float moveUpTfStartLocalY;

    private Tweener moveTween;
    protected override void Start()
    {
        base.Start();

        // The start height is taken once, after base.Start, and the removal handler returns to it.
        moveUpTfStartLocalY = moveUpTf.localPosition.y;


        onChildAdded.AddListener((Goods inGoods) =>
        {
            ShowHideObjs(true);
            // Killing without completing stops a running rise or endless bob without firing its
            // OnComplete, so a removal during the rise doesn't start the loop later.
            moveTween.Kill(false);
            moveTween = moveUpTf.DOLocalMoveY(moveUpTflocalY, 1).OnComplete(() =>
            {
                // After a 1 s rise, the tween loops between moveUpTflocalY and 0.5 below it, 0.8 s
                // per leg with sine easing.
                moveTween = moveUpTf.DOLocalMoveY(moveUpTflocalY - 0.5f, 0.8f)
                              .SetEase(Ease.InOutSine)
                              .SetLoops(-1, LoopType.Yoyo);
            });
        });

        onChildRemoved.AddListener((Goods outGoods) =>
        {
            ShowHideObjs(false);
            moveTween.Kill(false);
            moveTween = moveUpTf.DOLocalMoveY(moveUpTfStartLocalY, 0.5f);
        });
    }

    private void ShowHideObjs(bool isOpened)
    {
        for (int i = 0; i < needOpenObjs.Count; i++)
        {
            needOpenObjs[i].SetActive(isOpened);
        }
    }
}
