/*
 * Drags an ointment tube that fades the acne sprites in AcneGlobal.doudou_SRs while its hit
 * collider overlaps them. Its particle trail emits only while the tube is held. Init zeroes the
 * emission, StartDrag raises it to 10 per unit of distance and moves the tube under the AcneGlobal
 * root, and DropThis zeroes it again. A spot that has faded far enough is cleared and hidden, gets
 * a star effect and a sound, and is reported through FinishedAGao.
 */
using UnityEngine;
using DG.Tweening;

public class Acne_Gao : DragStuff
{
    private Transform startPar;
    private ParticleSystem.EmissionModule emission;
    protected override void Init()
    {
        startPar = transform.parent;
        var tempPs = GetComponentInChildren<ParticleSystem>();
        // EmissionModule is a struct wrapper over the particle system, so changes made through
        // this stored copy still reach the live system.
        emission = tempPs.emission;
        emission.rateOverDistance = new ParticleSystem.MinMaxCurve(0);
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);
        MonoSingleton<AcneGlobal>.Instance.hand.HideHand();

        emission.rateOverDistance = new ParticleSystem.MinMaxCurve(10);
    }

    protected override void DropThis()
    {
        base.DropThis();
        emission.rateOverDistance = new ParticleSystem.MinMaxCurve(0);
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);
        transform.SetParent(startPar);
        // Rotation is reset to identity rather than to a saved value, so the tube's resting
        // rotation is expected to be identity.
        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;
        DOVirtual.DelayedCall(1, () => 
          {
              MonoSingleton<AcneGlobal>.Instance.hand.ShowHand();
          });

    }

    protected override void OnDrag_Hit()
    {
        // Every overlapping spot fades in the same frame, so one stroke can clear several at once.
        for (int i = 0; i < MonoSingleton<AcneGlobal>.Instance.doudou_SRs.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<AcneGlobal>.Instance.doudou_SRs[i].bounds,hitColl.bounds))
            {
                var tempSR = MonoSingleton<AcneGlobal>.Instance.doudou_SRs[i];
                Color tempColor = tempSR.color;
                // Alpha drops 0.5 per second; starting from 1, a spot reaches the 0.3 cutoff after
                // roughly 1.4 seconds of contact.
                MyUtil.SetColorA(tempSR,tempColor.a-0.5f*Time.deltaTime);
                if (tempColor.a <= 0.3f)
                {
                    tempSR.color = Color.clear;
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, tempSR.transform.position);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.yaogao,true,false);
                    tempSR.gameObject.SetActive(false);
                    MonoSingleton<AcneGlobal>.Instance.FinishedAGao (tempSR,this);
                }
            }
        }
    }
}
