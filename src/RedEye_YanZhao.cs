/*
 * Drives the drag of an eye tool from the panel onto the character's eye point. Starting a drag
 * from the panel leaves a pooled copy behind and lifts this one to the game root. While dragging,
 * the tool snaps to the eye point within 3 world units and otherwise follows the cursor. Dropping
 * on the point hides the panel and runs the clock, then flies the tool away, plays the finish
 * animation and voice, and moves to the reward step. Any other drop goes to the base class.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.Events;
using UnityEngine.Rendering;

public class RedEye_YanZhao : DragStuff
{
    Tweener scaleTween;

    Vector3 startScale;
    Transform startPar;

    bool isPutOn;

    Tweener moveTween;

    protected override void Init()
    {
        startScale = transform.localScale;
        startPar = transform.parent;
        sortingGroup = GetComponent<SortingGroup>();
    }

    protected override void StartDrag()
    {
        // Only a tool still parented to the panel spawns a replacement, so the panel keeps a tool
        // to grab while this one is being dragged.
        if (transform.parent.GetComponent<RedEye_YanZhaoBanshi>())
        {
            MonoSingleton<GameObjectPool>.Instance.CreateObject(gameObject, transform.position, transform.parent);
            scaleTween.Kill();
            transform.SetParent(MonoSingleton<RedEyeGlobal>.Instance.transform);
            sortingGroup.sortingOrder = 6;
            scaleTween = transform.DOScale(1, 0.2f);
        }
    }
    protected override void DropThis()
    {
        if (isPutOn)
        {
            transform.SetParent(MonoSingleton<RedEyeGlobal>.Instance.chara.yanZhaoPoint);
            MonoSingleton<RedEyeGlobal>.Instance.redEye_YanZhaoBanshi.HideBanshi();
            MonoSingleton<RedEyeGlobal>.Instance.clock.ShowAndCountTime(4, new CallBack(() =>
            {
                transform.DOMoveY(10, 1).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
                MonoSingleton<RedEyeGlobal>.Instance.chara.PlayFinishAnim();
                MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
                AudioSourceItem sourceItem;
                if (DontDestory.Iszh)
                {
                    // Integer Random.Range excludes 3, so this parses redEye_z1 or redEye_z2. The
                    // name must exist in SoundType, or Enum.Parse throws.
                    sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "redEye_z" + UnityEngine.Random.Range(1, 3)));
                }
                else
                {
                    sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.redEye_e);
                }
                // The reward step waits for the voice line to finish, not for the fly-away tween.
                sourceItem.OnComplete.AddListener(() =>
                {
                    MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
                });
            }));
        }
        else
        {
            base.DropThis();
        }
    }
    /// <summary>
    /// Re-enables dragging and hides the tool. It then restores the parent, scale and local
    /// position recorded in Init and by the base class.
    /// </summary>
    protected override void DropFinished()
    {
        SetCanDrag(true);
        gameObject.SetActive(false);
        scaleTween.Kill();
        transform.SetParent(startPar);
        transform.localScale = startScale;
        transform.localPosition = startLocalPos;
    }

    protected override void OnMouseDrag()
    {
        if (!canDrag)
        {
            return;
        }

        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        // Distance is measured from the cursor, not from the tool, so the snap zone is a 3-unit
        // circle around the eye point in the XY plane.
        if (Vector2.Distance(mousePos_W, MonoSingleton<RedEyeGlobal>.Instance.chara.yanZhaoPoint.position) < 3)
        {
            // The snap tween starts only on entering the zone. Starting it on every drag frame
            // would keep restarting the 0.2 s move.
            if (!isPutOn)
            {
                isPutOn = true;
                moveTween.Kill();
                moveTween = transform.DOMove(MonoSingleton<RedEyeGlobal>.Instance.chara.yanZhaoPoint.position, 0.2f);
            }
        }
        else
        {
            // Leaving the zone kills the snap tween so it does not fight the direct cursor
            // placement below.
            if (isPutOn)
            {
                moveTween.Kill();
            }
            isPutOn = false;
            transform.position = new Vector3(mousePos_W.x + offset.x, mousePos_W.y + offset.y, transform.position.z);
        }
    
        OnDrag_Hit();
    }
    /// <summary>
    /// Empty override, so the OnDrag_Hit call at the end of OnMouseDrag does nothing for this tool.
    /// </summary>
    protected override void OnDrag_Hit()
    {
    }
}
