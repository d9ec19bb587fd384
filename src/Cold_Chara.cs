/*
 * Drives the sick character's DragonBones animations for the cold treatment and turns the ends of
 * those animations into ColdGlobal steps. InitChara must run first: it activates the child named
 * by ClinicGameGlobal.sickRen, caches the colliders the drag tools test against, and registers the
 * COMPLETE listeners. The tool scripts call the public methods, which start one-shot animations
 * that those listeners later answer.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class Cold_Chara : MonoBehaviour
{
    public Collider2D targtTiWenJi_Coll2D;
    private UnityArmatureComponent chara_UAC;
    private Transform selectChara;
    public Collider2D eTou_Coll2D;
    public Collider2D bizi_Coll2D;
    public Collider2D medic_Coll2D;
    public Collider2D water_Coll2D;
    private UnityArmatureComponent han_UAC;
    /// <summary>
    /// Cold_Towel lowers this by frame time while it overlaps eTou, and the han loop below checks
    /// it each time its animation completes.
    /// </summary>
    public float han_HP = 1;

    private Cold_TiWenJi_Drag tiWenJi_Drag;
    public void InitChara()
    {
        selectChara =  FindHelper.FindChild(this.transform, MonoSingleton<ClinicGameGlobal>.Instance.sickRen.ToString());
        selectChara.gameObject.SetActive(true);
        chara_UAC = selectChara.GetChild(0).GetComponent<UnityArmatureComponent>();
        han_UAC = FindHelper.FindChild(selectChara, "tou").GetComponentInChildren<UnityArmatureComponent>();
        targtTiWenJi_Coll2D = FindHelper.FindChild<Collider2D>(selectChara, "TiWenJi");
        eTou_Coll2D = FindHelper.FindChild<Collider2D>(selectChara, "eTou");
        Transform tou_Tf = FindHelper.FindChild(selectChara, "tou");
        // Moves the tou node under the armature's 1tou child so that it follows that node. bizi is
        // looked up afterwards, under tou itself.
        tou_Tf.SetParent(FindHelper.FindChild(chara_UAC.transform, "1tou"));
        bizi_Coll2D = FindHelper.FindChild<Collider2D>(tou_Tf, "bizi");
        medic_Coll2D = FindHelper.FindChild<Collider2D>(selectChara, "medic");
        water_Coll2D = FindHelper.FindChild<Collider2D>(selectChara, "water");

        chara_UAC.animation.Play("ganmao1");
        // Played once rather than looped, so each completion re-enters the handler below and
        // han_HP is checked again every cycle.
        han_UAC.animation.Play("ganmao1",1);

        chara_UAC.AddEventListener(EventObject.COMPLETE, delegate (string type, EventObject eventObject)
        {
            switch (eventObject.animationState.name)
            {
                case "ganmao":
                    chara_UAC.animation.Play("ganmao1", 1);
                    tiWenJi_Drag.gameObject.SetActive(true);
                    tiWenJi_Drag.transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
                    Transform target = MonoSingleton<ColdGlobal>.Instance.tiWenJi_Show.transform.Find("TiWenJi_Drag");
                    // The thermometer flies for 1 second to the TiWenJi_Drag marker inside
                    // tiWenJi_Show. Only this longer tween's completion advances to the towel
                    // step, by which time the 0.5-second rotate and scale have already ended.
                    tiWenJi_Drag.transform.DOMove(target.position,1).OnComplete(delegate()
                    {
                        MonoSingleton<ColdGlobal>.Instance.tiWenJi_Show.gameObject.SetActive(true);
                        MonoSingleton<ColdGlobal>.Instance.tiWenJi_Show.Init();
                        MonoSingleton<ColdGlobal>.Instance.NextStep(ColdGlobal.ColdProgress.towel);
                    });
                    tiWenJi_Drag.transform.DORotate(target.eulerAngles,0.5f);
                    tiWenJi_Drag.transform.DOScale(target.localScale, 0.5f);

                    break;
                case "ganmao4":
                    MonoSingleton<ColdGlobal>.Instance.FinishedPAperTowel();
                    break;
                case "kaixin1":
                    MonoSingleton<ColdGlobal>.Instance.FinishedAll();
                    break;

            }
        });

        han_UAC.AddEventListener(EventObject.COMPLETE, delegate (string type, EventObject eventObject)
        {
            switch (eventObject.animationState.name)
            {
                case "ganmao1":
                    // If han_HP is 0 or less when a cycle ends, no replay is queued, and
                    // HanFinished and the star effect at eTou fire instead. HP that drops partway
                    // through a cycle waits for that cycle to end.
                    if (han_HP > 0)
                    {
                        han_UAC.animation.Play("ganmao1", 1);
                    }
                    else
                    {
                        MonoSingleton<ColdGlobal>.Instance.HanFinished();
                        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, eTou_Coll2D.transform.position);
                        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
                    }
                    break;
            }
        });
    }


    public void UseTiWenJi(Cold_TiWenJi_Drag tiWenJi_Drag)
    {
        this.tiWenJi_Drag = tiWenJi_Drag;

        chara_UAC.animation.Play("ganmao",1);
        // The thermometer is hidden 0.67 seconds into "ganmao", on unscaled time, and the COMPLETE
        // handler shows it again when that animation ends.
        DOVirtual.DelayedCall(0.67f, delegate () {

            tiWenJi_Drag.gameObject.SetActive(false);

        }, true);

    }

    public void UsePaperTowel()
    {
        // The listener in InitChara calls FinishedPAperTowel when this animation completes.
        chara_UAC.animation.Play("ganmao4", 1);
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.biti);
    }

    public void EatMedic(Cold_Medic medic)
    {
        // Uses the same "ganmao6" animation and timings as DrinkWater. The item disappears at 0.63
        // seconds, and the step is reported by a timer at 2.17 seconds, not by an animation event.
        chara_UAC.animation.Play("ganmao6",1);
        DOVirtual.DelayedCall(0.63f, delegate () {

            medic.gameObject.SetActive(false);

        }, true);

        DOVirtual.DelayedCall(2.17f, delegate ()
        {

            MonoSingleton<ColdGlobal>.Instance.FinishedEatMedic();

        }, true);
    }


    public void DrinkWater(Cold_Water water)
    {
        chara_UAC.animation.Play("ganmao6",1);
        DOVirtual.DelayedCall(0.63f, delegate () {

            water.gameObject.SetActive(false);

        }, true);

        DOVirtual.DelayedCall(2.17f, delegate ()
        {

            MonoSingleton<ColdGlobal>.Instance.FinishedDrinkWater();

        }, true);
    }


    public void KaiXin()
    {
        // The InitChara listener calls FinishedAll when this one-shot animation completes.
        chara_UAC.animation.Play("kaixin1",1);
    }
}
