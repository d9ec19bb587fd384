/*
 * A bandage that Ear_Scissor cuts. CaiJian moves the scissor and grows a mask together, then fades
 * the bandage and reports FinishedScissor to EarGlobal.
 */
using UnityEngine;
using DG.Tweening;

public class Ear_BengDai : MonoBehaviour
{
    [HideInInspector] public Collider2D coll2D;

    public GameObject hint_Arrows;
    public Transform target_Scissor;
    public Transform mask;

    // Start is called before the first frame update
    void Start()
    {
        coll2D = GetComponent<Collider2D>();
    }

    public void CaiJian(Ear_Scissor scissor)
    {
        Transform scissor_tf = scissor.transform;

        hint_Arrows.SetActive(false);
        mask.localScale = new Vector3(mask.localScale.x, 0.55f, 0);

        scissor.PlayScissorAnim();
        // The mask's Y scale grows from 0.55 to 13.85 while the scissor moves, both linearly over
        // 4 seconds, so the revealed cut keeps pace with the blade.
        mask.DOScaleY(13.85f, 4).SetEase(Ease.Linear);
        scissor_tf.DOLocalMove(new Vector3(5.74f,3.05f,0), 4).SetEase(Ease.Linear).OnComplete(()=> {

            scissor.StopScissorAnim();
            DOVirtual.DelayedCall(0.5f, delegate ()
            {
                GetComponent<SpriteRenderer>().DOFade(0, 0.5f);

            }, true);
            // Runs alongside the 0.5-second fade, so FinishedScissor fires as the fade starts.
            DOVirtual.DelayedCall(0.5f,delegate () {

                scissor.DropDown();

                MonoSingleton<EarGlobal>.Instance.FinishedScissor();
            },true);
        });
    }
}
