/*
 * Character of the red-eye game; it also counts eye drops. ShowChara activates the child named
 * after the current sick character, looks up its armature and eye colliders, and listens for
 * animation completion. The two eye-drop methods accept one drop at a time, spawn a pooled drop
 * and replay the current animation. Each eye's second drop disables that eye's collider and
 * switches to a follow-up animation. Once both eyes have two drops and an eye-drop animation
 * completes, RedEyeGlobal.DaTi starts the question step.
 */
using UnityEngine;
using DragonBones;
using DG.Tweening;


public class RedEye_Chara : MonoBehaviour
{
    /// <summary>
    /// Gate shared by both eye methods: it is false from a drop until one of the eye-drop
    /// animations completes.
    /// </summary>
    public bool isEyeDropsAnimFinished = true;

    [HideInInspector]
    public Collider2D lEye_Coll2D;
    [HideInInspector]
    public Collider2D rEye_Coll2D;
    public Transform yanZhaoPoint;

    private UnityArmatureComponent UAC;
    private int lEye_EyeDropsTimes;
    private int rEye_EyeDropsTimes;
    private GameObject selectChara;

    public void ShowChara()
    {
        selectChara = FindHelper.FindChild(transform, MonoSingleton<ClinicGameGlobal>.Instance.sickRen.ToString()).gameObject;
        selectChara.SetActive(true);

        UAC = selectChara.GetComponentInChildren<UnityArmatureComponent>();
        lEye_Coll2D = FindHelper.FindChild<Collider2D>(selectChara.transform, "LEye");
        rEye_Coll2D = FindHelper.FindChild<Collider2D>(selectChara.transform, "REye");
        yanZhaoPoint = FindHelper.FindChild(selectChara.transform, "YanzhaoPoint");

        UAC.AddEventListener(EventObject.COMPLETE, (type, eventObj) =>
        {
            string animName = eventObj.animationState.name;

            if (animName == "2hongyan_1" || animName == "2hongyan_2" || animName == "2hongyan_3" || animName == "2hongyan_4")
            {
                isEyeDropsAnimFinished = true;
                // Resetting the dropper's hitEyeType lets it start a new drop while it is still
                // over the same eye.
                MonoSingleton<RedEyeGlobal>.Instance.dropEyes.hitEyeType = RedEyeGlobal.HitEyeType.none;

                if (lEye_EyeDropsTimes >= 2 && rEye_EyeDropsTimes >= 2)
                {
                    MonoSingleton<RedEyeGlobal>.Instance.DaTi();
                    return;
                }
            }


            if (animName == "2hongyan_ok")
            {
                // Each completion of this animation restarts it from frame 39, so its tail keeps
                // repeating.
                UAC.animation.GotoAndPlayByFrame("2hongyan_ok", (uint)39, 1);
            }
        });

        // Poses the character at the start of 2hongyan_1 without playing it.
        UAC.animation.GotoAndStopByProgress("2hongyan_1", 0f);
    }

    public void PlayFinishAnim()
    {
        UAC.animation.Play("2hongyan_ok", 1);
    }

    /// <summary>
    /// 左眼滴药
    /// </summary>
    /// <param name="dropPos_W"></param>
    public void EyeDrops_LEye(Vector3 dropPos_W)
    {
        if (!isEyeDropsAnimFinished)
        {
            return;
        }
        lEye_EyeDropsTimes++;
        isEyeDropsAnimFinished = false;

        // The pooled drop appears 0.9 units below the dropper's position.
        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<RedEyeGlobal>.Instance.eyeDrops.gameObject, dropPos_W - Vector3.up * 0.9f).GetComponent<RedEye_EyeDrops_Water>().StartDrop();

        UAC.animation.Play(UAC.animation.lastAnimationName, 1);

        if (lEye_EyeDropsTimes >= 2)
        {
            lEye_Coll2D.enabled = false;

            // With both eyes at two drops it plays 2hongyan_4 with a sound and effect; otherwise
            // the left eye finishing picks 2hongyan_3 and the right eye picks 2hongyan_2. Each
            // waits 1.08 s and starts that far into the clip.
            if (rEye_EyeDropsTimes >= 2)//完成题目一
            {
                DOVirtual.DelayedCall(1.0f + 0.08f, () =>
                {
                    UAC.animation.GotoAndPlayByTime("2hongyan_4", 1.0f + 0.08f, 1);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.rightNum);
                    MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
                });
            }
            else
            {
                DOVirtual.DelayedCall(1.0f + 0.08f, () =>
                {
                    UAC.animation.GotoAndPlayByTime("2hongyan_3", 1.0f + 0.08f, 1);
                });

            }
        }
    }

    /// <summary>
    /// 右眼滴药
    /// </summary>
    /// <param name="dropPos_W"></param>
    public void EyeDrops_REye(Vector3 dropPos_W)
    {
        if (!isEyeDropsAnimFinished)
        {
            return;
        }
        rEye_EyeDropsTimes++;
        isEyeDropsAnimFinished = false;

        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<RedEyeGlobal>.Instance.eyeDrops.gameObject, dropPos_W - Vector3.up * 0.9f).GetComponent<RedEye_EyeDrops_Water>().StartDrop();

        UAC.animation.Play(UAC.animation.lastAnimationName, 1);

        if (rEye_EyeDropsTimes >= 2)
        {
            rEye_Coll2D.enabled = false;

            if (lEye_EyeDropsTimes >= 2)
            {
                DOVirtual.DelayedCall(1.0f + 0.08f, () =>
                {
                    UAC.animation.GotoAndPlayByTime("2hongyan_4", 1.0f + 0.08f, 1);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.rightNum);
                    MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
                });
            }
            else
            {
                DOVirtual.DelayedCall(1.0f + 0.08f, () =>
                {
                    UAC.animation.GotoAndPlayByTime("2hongyan_2", 1.0f + 0.08f, 1);
                });

            }
        }
    }


    /// <summary>
    /// Same condition the completion listener uses; the dropper reads it to decide whether to bring
    /// the hand back.
    /// </summary>
    public bool DecideDropEyesFinished()
    {
        if (lEye_EyeDropsTimes >= 2 && rEye_EyeDropsTimes >= 2)
        {
            return true;
        }
        return false;
    }
}
