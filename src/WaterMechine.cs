/*
 * Animates a machine filling a cup. When a Goods is added to this object's Vessel, a coroutine
 * checks that it has a child named waterName and a Cup marked empty. It then waits 0.5 s, grows
 * the machine's own liquid over 0.3 s, reveals the cup's liquid and marks the cup full, then
 * collapses the stream. Removing the Goods stops the coroutine and the tweens and resets the
 * stream to zero height.
 */
using DG.Tweening;
using UnityEngine;

public class WaterMechine : MonoBehaviour
{
    public string waterName;  //倒液体状态
    public Transform water_Tf; //杯子里的液体

    Tweener tween_bar;
    Tweener tween_coffee;

    Coroutine addCoff;

    private void Start()
    {
        if (!water_Tf)
        {
            // When no transform is assigned, the stream is looked up among the children by the
            // same waterName that is used to find the cup's liquid.
            water_Tf = FindHelper.FindChild(transform, waterName);
        }
        water_Tf.localScale = new Vector3(1, 0, 1);

        GetComponent<Vessel>().onChildAdded.AddListener((Goods inGoods) =>
        {
            addCoff = StartCoroutine(AddCoffee(inGoods.transform));
        });
        GetComponent<Vessel>().onChildRemoved.AddListener((Goods tran) =>
        {
            if (addCoff != null)
            {
                StopCoroutine(addCoff);
            }
            tween_bar.Kill();
            tween_coffee.Kill();
            water_Tf.localScale = new Vector3(1, 0, 1);
        });
    }
    System.Collections.IEnumerator AddCoffee(Transform tran)
    {
        if (tran.Find(waterName) == null) yield break;
        if (!tran.GetComponent<Cup>().isEmpty) yield break;


        tween_bar.Kill();
        tween_coffee.Kill();
        yield return new WaitForSeconds(0.5f);
        tween_coffee = water_Tf.DOScaleY(1, 0.3f);
        yield return new WaitForSeconds(0.4f);
        // The cup's liquid appears 0.1 s after the 0.3 s grow has finished, and the stream is
        // hidden 0.2 s later.
        tran.Find(waterName).gameObject.SetActive(true);
        tran.GetComponent<Cup>().isEmpty = false;
        yield return new WaitForSeconds(0.2f);
        water_Tf.localScale = new Vector3(1, 0, 1);
    }
}
