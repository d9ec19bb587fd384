/*
 * Slides the item to baEndPos_L, a position in its parent's local space, over half a second at
 * constant speed, then runs the optional callback once the move completes.
 */
using DG.Tweening;
using UnityEngine;
using int64 = System.Int64;
using uint64 = System.UInt64;
using math = Unity.Mathematics.math;
using quaternion = Unity.Mathematics.quaternion;
using Random = UnityEngine.Random;

public class Ci_CiItem : MonoBehaviour
{
    public Transform niePoint;
    public Vector3 baEndPos_L;
    public void BaCi(CallBack onDone = null)
    {
        transform.DOLocalMove(baEndPos_L, 0.5f).SetEase(Ease.Linear).OnComplete(()=>
        {
            onDone?.Invoke();
        });
    }
}
