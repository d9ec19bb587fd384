/*
 * A patient driven by a DragonBones armature. Init stores the illness, locks clicks and starts the
 * idle loop, and forwards armature completions as string events. WalkInClinic moves the patient to
 * a point, then plays a help sound and has ClinicGlobal speak. Animation names are built from the
 * illness number plus the motion name.
 */
using DG.Tweening;
using System;
using System.Text;
using UnityEngine;

public class Clinic_Chara : MyCollButton
{
    public SickRen renType;
    public RenSickType sickType;
    public Transform mouth;

    DragonBones.UnityArmatureComponent UAC;

    public void Init(RenSickType sickType)
    {
        this.sickType = sickType;

        UAC = GetComponentInChildren<DragonBones.UnityArmatureComponent>();
        mouth = FindHelper.FindChild(transform, "Mouth");

        canClick = false;

        ChangeAnim(sickType, RenMotionStates.hd, 0, -1);

        UAC.AddEventListener(DragonBones.EventObject.COMPLETE, (string type, DragonBones.EventObject eventObject) =>
        {
            // Completion listeners are cleared after each completion, so each fires once; loop
            // listeners stay until a caller removes them, as ClinicGlobal.RenWalkIn does.
            onAnimComplate?.Invoke(eventObject.animationState.name);
            onAnimComplate.RemoveAllListeners();
        });

        UAC.AddEventListener(DragonBones.EventObject.LOOP_COMPLETE, (string type, DragonBones.EventObject eventObject) =>
        {
            onAnimLoopComplate?.Invoke(eventObject.animationState.name);
        });

        OnMouseClick.AddListener(() =>
        {});
    }

    public UnityEvent_string onAnimComplate = new UnityEvent_string();
    public UnityEvent_string onAnimLoopComplate = new UnityEvent_string();

    public void WalkInClinic(Transform endPoint)
    {
        ChangeAnim(sickType, RenMotionStates.zou, 0.2f, -1);
        transform.DOMove(endPoint.position, 3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            ChangeAnim(sickType, RenMotionStates.hd, 0.2f, -1);
            // The sound name is renType in lower case plus "Sick_z" plus 1 or 2, since the integer
            // Random.Range excludes its upper bound. Enum.Parse throws if no such member exists.
            // If no sound item comes back, the helper speaks after 0.5 s instead of after the
            // sound ends.
            AudioSourceItem helpNoise = AudioManager.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), renType.ToString().ToLower() + "Sick_z" + UnityEngine.Random.Range(1, 3)));
            if (helpNoise == null)
            {
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    ClinicGlobal.Instance.SayHelpPatient();
                }, 0.5f));
            }
            else
            {
                helpNoise.OnComplete.AddListener(() =>
                {
                    ClinicGlobal.Instance.SayHelpPatient();
                });
            }
        });
    }

    public void ChangeAnim(RenSickType sickType, RenMotionStates motionStates, float fadeTime = 0, int playTimes = 1)
    {
        StringBuilder stringBuilder = new StringBuilder();

        // An illness with value 3 and motion hd gives "3hd"; none gives just "hd".
        if (sickType != RenSickType.none)
            stringBuilder.Append((int)sickType);

        stringBuilder.Append(motionStates.ToString());

        // SameLayerAndGroup fades out the other animations in the same layer and group as this one
        // fades in.
        UAC.animation.FadeIn(stringBuilder.ToString(), fadeTime, playTimes, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
    }

    public void ChangeAnim(string animName, int playTimes = 1, float fadeTime = 0)
    {
        UAC.animation.FadeIn(animName, fadeTime, playTimes, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
    }

    public void ChangeEatAnim(CallBack onEat = null)
    {
        UAC.animation.Play(RenMotionStates.chi.ToString(), 1);

        // The eat1 or eat2 sound and the callback fire 0.67 s after the eating animation starts.
        DOVirtual.DelayedCall(0.67f, () =>
        {
            AudioManager.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "eat" + UnityEngine.Random.Range(1, 3)));
            onEat?.Invoke();
        });
    }

    public void GetSick()
    {

    }
}
