/*
 * Each click on the required MyCollButton toggles a tap and the pool under it. Opening starts a
 * looping water sound that the pool doesn't free by itself, then stretches the stream to full
 * height over 0.5 s and grows the pool to Vector3.one over 2 s. Closing stops the sound, hides the
 * stream at once, and shrinks the pool back to its starting scale over 2 s before hiding it. Both
 * tweens are killed before each toggle so an old animation can't finish over a new one.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MyCollButton))]
public class WaterPool : MonoBehaviour
{
    public Transform water;
    public Transform pool;

    bool isOpenWater = false;

    Vector3 startPoolScale;
    Tweener pool_Tween;
    Tweener water_Tween;

    AudioSourceItem sourceItem;

    /// <summary>
    /// Reset runs in the editor when the component is added or reset, and it expects the stream as
    /// the first child and the pool as the second.
    /// </summary>
    void Reset()
    {
        water = transform.GetChild(0).GetComponent<Transform>();
        pool = transform.GetChild(1).GetComponent<Transform>();
    }

    void Start()
    {
        // The starting scale is read before the pool is zeroed, so it keeps the scale set in the
        // scene and serves as the size a closed pool grows from and shrinks back to.
        startPoolScale = pool.localScale;
        if (isOpenWater == false)
        {
            water.localScale = new Vector3(1, 0, 1);
            pool.localScale = Vector3.zero;
        }
        else
        {
            water.localScale = Vector3.one;
            pool.localScale = Vector3.one;
        }

        GetComponent<MyCollButton>().OnMouseClick.AddListener(() =>
        {
            water_Tween.Kill();
            pool_Tween.Kill();

            isOpenWater = !isOpenWater;
            if (isOpenWater)
            {
                sourceItem = AudioManager.Instance.PlaySound(SoundType.waterPool, false, true);
                water_Tween = water.DOScaleY(1, 0.5f).OnComplete(() =>
                  {
                      // If the pool had fully shrunk to zero, it jumps back to its starting scale
                      // before growing, so the growth always starts from that visible size.
                      if (pool.localScale == Vector3.zero)
                      {
                          pool.localScale = startPoolScale;
                      }
                      pool_Tween = pool.DOScale(Vector3.one, 2);
                  });
            }
            else
            {
                if (sourceItem != null)
                {
                    AudioManager.Instance.StopSound(sourceItem);
                }
                water.localScale = new Vector3(1, 0, 1);
                pool_Tween = pool.DOScale(startPoolScale, 2).OnComplete(() =>
                {
                    pool.localScale = Vector3.zero;
                });
            }
        });
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable isOpenWater is still false. The sound
        // restarts only when the object is re-enabled while the tap is open.
        if (isOpenWater)
        {
            sourceItem = AudioManager.Instance.PlaySound(SoundType.waterPool, false, true);
        }
    }
}
