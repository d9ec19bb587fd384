/*
 * Turns the medicine into a draggable spray that fades the dirt sprites it overlaps. Grabbing it
 * detaches it from the hand, hides the hand and starts the spray effect and sound. Dragging fades
 * each touched dirt sprite and reports fully cleaned ones to StomachGlobal. Releasing drops it off
 * screen and, unless the game is finished, returns it to the hand and shows the hand again. When
 * the game finishes, the bottle is dropped if still held, the voice line plays, and the reward
 * step follows.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class Stomach_Medic : MonoBehaviour
{
    Vector3 startLocalPos;
    GameObject medicEffent;
    Collider2D medicColl;
    Collider dragColl;

    Vector2 offset;

    AudioSourceItem sourceItem;

    bool canDrag = true;
    private void Start()
    {
        startLocalPos = transform.localPosition;
        // The first child is the spray effect. Its Collider2D bounds, not the bottle's, decide
        // which dirt gets cleaned.
        medicEffent = transform.GetChild(0).gameObject;
        medicColl = medicEffent.GetComponent<Collider2D>();
        // Disabled in OnMouseUp while the bottle falls, and re-enabled once it is back on the
        // hand.
        dragColl = GetComponent<Collider>();

        MonoSingleton<StomachGlobal>.Instance.onGameFinished.AddListener(() =>
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                // canDrag is still true only if the bottle has not been released, so a held bottle
                // is dropped through the same path as a normal release.
                if(canDrag)
                {
                    OnMouseUp();
                }

                AudioSourceItem sourceItem;
                if (DontDestory.Iszh)
                {
                    sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "upsetStomach_z" + Random.Range(1, 3)));
                }
                else
                {
                    sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.upsetStomach_e);
                }
                sourceItem.OnComplete.AddListener(() =>
                {
                    MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
                });

            }, 1));
        });

        medicEffent.SetActive(false);
    }

    private void OnMouseDown()
    {
        if (!canDrag)
        {
            return;
        }

        // Clears any tilt the shaking hand gave the bottle before it follows the cursor.
        transform.rotation = Quaternion.identity;
        Vector3 mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        offset = transform.position - mousePos_W;

        // Reparenting to StomachGlobal keeps the bottle from moving with the hand as the hand
        // hides.
        transform.SetParent(MonoSingleton<StomachGlobal>.Instance.transform);
        MonoSingleton<StomachGlobal>.Instance.stomach_Hand.HideHand();
        medicEffent.SetActive(true);

        // Stops any spray sound left from an earlier grab so only one plays.
        if(sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.penwu, false, true);
    }
    private void OnMouseDrag()
    {
        if (!canDrag)
        {
            return;
        }

        Vector3 mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePos_W.x + offset.x, mousePos_W.y + offset.y, transform.position.z);


        for (int i = 0; i < MonoSingleton<StomachGlobal>.Instance.dirty_SRs.Count; i++)
        {
            SpriteRenderer dirtySR = MonoSingleton<StomachGlobal>.Instance.dirty_SRs[i];
            if (dirtySR.gameObject.activeSelf)
            {
                if (MyUtil.Intersects_IgnoreZ(dirtySR.bounds, medicColl.bounds))
                {
                    Color dirtyColor = dirtySR.color;
                    // Fades alpha by 0.5 per second, but the threshold test uses the alpha read
                    // before this frame's fade. From full alpha, the dirt passes 0.3 after about
                    // 1.4 s of overlap.
                    MyUtil.SetColorA(dirtySR, dirtyColor.a - 0.5f * Time.deltaTime);
                    if (dirtyColor.a <= 0.3f)
                    {
                        dirtySR.color = Color.clear;
                        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, dirtySR.transform.position);
                        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
                        // Must be hidden before CleanADirty is called, because that method counts
                        // inactive dirt sprites to measure progress.
                        dirtySR.gameObject.SetActive(false);
                        MonoSingleton<StomachGlobal>.Instance.CleanADirty();
                    }
                }
            }
        }
    }
    private void OnMouseUp()
    {
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }

        dragColl.enabled = false;
        canDrag = false;
        medicEffent.SetActive(false);

        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.cureToolDropDown);

        // Fall time scales with the distance to y -10. From y 4 it takes (4 + 10) × 0.05 = 0.7 s.
        transform.DOMoveY(-10, (transform.position.y + 10) * 0.05f).SetEase(Ease.InCubic).OnComplete(() =>
        {
            // Once the game is finished, the bottle stays below the screen and cannot be dragged
            // again.
            if (!MonoSingleton<StomachGlobal>.Instance.isGameFinished)
            {
                canDrag = true;
                dragColl.enabled = true;

                transform.SetParent(MonoSingleton<StomachGlobal>.Instance.stomach_Hand.transform);
                transform.localPosition = startLocalPos;

                DOVirtual.DelayedCall(1, () =>
                {
                    MonoSingleton<StomachGlobal>.Instance.stomach_Hand.ShowHand();
                });
            }
        });
    }
}
