/*
 * A draggable tool for the douTool stage. While it is dragged, it is parented to AcneGlobal and
 * the hint hand is hidden. On drop it returns to its original parent, rotation and start position,
 * stays draggable, and the hand comes back after one second. Each hit test pops every spot that
 * overlaps the hit collider and still has its overlay child.
 */
using DG.Tweening;
using TouchScript.Gestures;
using UnityEngine;

public class Acne_DouTool : DragStuff {
    private Transform startPar;
   
    protected override void Init() {
        // Init stores the original parent, so DropFinished can put the tool back under it.
        startPar = transform.parent;
    }

    protected override void StartDrag() {
        transform.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);
        MonoSingleton<AcneGlobal>.Instance.hand.HideHand();
    }

    protected override void DropFinished() {
        SetCanDrag(true);
        transform.SetParent(startPar);
        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;

        DOVirtual.DelayedCall(1, () => {
            MonoSingleton<AcneGlobal>.Instance.hand.ShowHand();
        });
    }

    protected override void OnDrag_Hit() {
        for(int i = 0; i < MonoSingleton<AcneGlobal>.Instance.doudou_SRs.Count; i++) {
            SpriteRenderer doudouSR = MonoSingleton<AcneGlobal>.Instance.doudou_SRs[i];
            Transform doudou_Tf = doudouSR.transform;
            // A spot with no child has already been popped and is skipped. The bounds test ignores
            // z, so depth differences do not block a hit.
            if(doudou_Tf.childCount > 0 && MyUtil.Intersects_IgnoreZ(doudouSR.bounds, hitColl.bounds)) {
                MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, doudou_Tf.transform.position);
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.doudou);

                //删除子物体爆炸
                Transform destoryTf = doudou_Tf.GetChild(0);
                // The child is moved out before Destroy, because Destroy only takes effect at the
                // end of the frame. Reparenting drops childCount at once, so FinishedADouTool sees
                // the spot as popped.
                destoryTf.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);
                Destroy(destoryTf.gameObject);
                
                //砸毁
                MonoSingleton<AcneGlobal>.Instance.FinishedADouTool(this);
            }
        }
    }
}
