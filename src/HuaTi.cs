/*
 * Carries a character through a slide ride: the character is parented to this object and tilted.
 * After HuaTiTime it is handed back to the scene root and dropped to the ground line.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MyTitle))]
public class HuaTi : MonoBehaviour
{
    public int fromRotateZ;
    public int toRotateZ;
    public float HuaTiTime;

    public void PlayHuati(Transform chara_Tf)
    {
        // Both colliders stay off for HuaTiTime and come back on in the delayed callback.
        chara_Tf.GetComponent<Collider>().enabled = false;
        chara_Tf.SetParent(transform);
        chara_Tf.DOLocalRotate(new Vector3(0, 0, fromRotateZ), 0.2f).OnComplete(() =>
         {
             chara_Tf.DOLocalRotate(new Vector3(0, 0, toRotateZ), HuaTiTime);
         });
        // Tweens with id huati1 restart now and are rewound when the ride ends.
        DOTween.Restart("huati1");


        GetComponent<Collider>().enabled = false;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
          {
              chara_Tf.GetComponent<Collider>().enabled = true;
              chara_Tf.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
              MonoSingleton<MyGroundLine>.Instance.DropDown(chara_Tf);
              DOTween.Rewind("huati1");
              GetComponent<Collider>().enabled = true;
              chara_Tf.DORotate(Vector3.zero, 0.2f);

          }, HuaTiTime));
    }

}
