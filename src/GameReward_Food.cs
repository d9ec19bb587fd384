/*
 * Draggable food in the reward scene, showing the sprite that matches the current patient, because
 * allFoods is indexed by sickRen. Dragging reparents it to GameRewardGlobal and hides the helper
 * hand. On drop, if the visible food's centre is within 4 units of the character's mouth, it is
 * fed: the food slides to the mouth, the eat animation plays and the food shrinks away. When the
 * chi animation completes, the hearts effect shows, the character turns happy and the balloons
 * start. Otherwise the base drop runs and DropFinished returns the food, showing the helper hand
 * again one second later.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using int64 = System.Int64;
using uint64 = System.UInt64;
using math = Unity.Mathematics.math;
using quaternion = Unity.Mathematics.quaternion;
using Random = UnityEngine.Random;

public class GameReward_Food : DragStuff
{
    public GameObject xinxinEffect;
    private SpriteRenderer showFood_SR;
    private Transform startPar;
    
    public List<GameObject> allFoods = new List<GameObject>();

    protected override  void Init()
    {
        startPar = transform.parent;
        showFood_SR = allFoods[(int) MonoSingleton<ClinicGameGlobal>.Instance.sickRen].GetComponent<SpriteRenderer>();
        showFood_SR.gameObject.SetActive(true);
    }
    
    protected override  void StartDrag()
    {
        transform.SetParent(MonoSingleton<GameRewardGlobal>.Instance.transform);
        
        MonoSingleton<GameRewardGlobal>.Instance.hand.HideHand();
    }
    
    protected override void DropThis()
    {
        if (Vector2.Distance(showFood_SR.bounds.center,MonoSingleton<GameRewardGlobal>.Instance.chara.mouth.position) < 4)
        {
            // Moves the sprite's centre to the mouth rather than the transform's pivot. With the
            // pivot at (0,0), the sprite centre at (0.5,1) and the mouth at (3,2), the offset is
            // (-0.5,-1) and the target is (2.5,1).
            Vector3 offsetLocal = transform.position - showFood_SR.bounds.center;
            Vector3 end_W = offsetLocal + MonoSingleton<GameRewardGlobal>.Instance.chara.mouth.position;
            
            transform.DOMove(end_W, 0.5f);
            MonoSingleton<GameRewardGlobal>.Instance.chara.ChangeEatAnim((() =>
            {
                // Scales the food to zero in 0.08 seconds when the eat animation calls back.
                transform.DOScale(0, 0.08f);
            }));
            MonoSingleton<GameRewardGlobal>.Instance.chara.onAnimComplate.AddListener(lastAnimName =>
            {
                // Any other animation that completes is ignored; only chi finishing leads to the
                // balloons.
                if (lastAnimName == RenMotionStates.chi.ToString())
                {
                    xinxinEffect.SetActive(true);
                    MonoSingleton<GameRewardGlobal>.Instance.chara.ChangeAnim(RenSickType.none, RenMotionStates.kaixin1, 0,0);

                    MonoSingleton<GameRewardGlobal>.Instance.ShowBalloon();
                }
            });
        }
        else
        {
            base.DropThis();
        }
    }
    
    
    protected override  void DropFinished()
    {
       
       SetCanDrag(true);
       transform.SetParent(startPar);
       // Rotation is reset to identity rather than restored from a saved value, and the scale is
       // left unchanged.
       transform.localRotation = Quaternion.identity;
       transform.localPosition = startLocalPos;
       StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
       {
           MonoSingleton<GameRewardGlobal>.Instance.hand.ShowHand();
       }, 1));

    }

    protected override void OnDrag_Hit()
    {
    }
}
