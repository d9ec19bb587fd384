/*
 * A perfume bottle that counts puffs while it is dragged over the character's skin sprite.
 * StartDrag starts a coroutine that waits 0.5 s and then, every 2 s, reads the overlap flag that
 * OnDrag_Hit refreshes each drag frame. On release, two or more puffs play a voice line that moves
 * the clinic game on to the reward step. After the fall the bottle returns to its original parent
 * and position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Louse_Perfume : DragStuff
{
    public ParticleSystem smokePart;
    public ParticleSystem bulingPart;//闪光效果

    private Transform startPar;
    private bool hitPiFu;
    private int perfumeCount;

    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<LouseGlobal>.Instance.transform);
        MonoSingleton<LouseGlobal>.Instance.hand.HideHand();

        // Started by name so that DropThis can stop it by the same name.
        StartCoroutine("PlayPerfume");
    }

    protected override void DropThis()
    {
        // Stopping first means no puff can be counted while the bottle falls.
        StopCoroutine("PlayPerfume");

        //完成条件
        if (perfumeCount >= 2)
        {
            AudioSourceItem item;

            if (DontDestory.Iszh)//中文
            {
                // Random.Range with int bounds returns 1 or 2, so the parsed name is louse_z1 or
                // louse_z2; Enum.Parse throws if SoundType lacks that name.
                item = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "louse_z" + UnityEngine.Random.Range(1, 3)));
            }
            else
            {
                item = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.louse_e);
            }

            //将季节放在这里播音效是因为要保证音效是放完再进入下一个游戏
            item.OnComplete.AddListener(() =>
            {
                MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
            });
        }

        // Runs whether or not the task is done, so the drop sound and the fall always follow.
        base.DropThis();
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);
        transform.SetParent(startPar);
        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;

        //还未完成时生成手手
        if (perfumeCount < 2)
        {
            DG.Tweening.DOVirtual.DelayedCall(1f, () =>
            {
                MonoSingleton<LouseGlobal>.Instance.hand.ShowHand();
            });
        }
    }

    protected override void OnDrag_Hit()
    {
        if (hitColl.bounds.Intersects(MonoSingleton<LouseGlobal>.Instance.chara.piFu_SR.bounds))
        {
            hitPiFu = true;
            return;
        }
        hitPiFu = false;
    }

    //播放喷香水效果
    private IEnumerator PlayPerfume()
    {
        //扔下时等待一会再放
        yield return new WaitForSeconds(0.5f);

        //一直放效果
        while (true)
        {
            if (hitPiFu)
            {
                smokePart.Play();
                // hitPiFu is only read here and never reset, so staying on the skin counts one
                // puff per tick. A grab held on the skin from the start counts at 0.5 s and again
                // at 2.5 s.
                perfumeCount++;

                DG.Tweening.DOVirtual.DelayedCall(0.5f, () =>//冒烟等些时间才冒香气
                {
                    bulingPart.Play();
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.perfume);
                });
            }

            yield return new WaitForSeconds(2f);
        }
    }
}
