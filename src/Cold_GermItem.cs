/*
 * Animates a germ by showing its child objects one at a time as frames, switching every 0.3
 * seconds. It keeps an hp value that Cold_GermKiller drains, and shrinks away when Die is called.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cold_GermItem : MonoBehaviour
{
    private List<GameObject> bodys = new List<GameObject>();
    private int nowIndex;

    public float hp = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Needs at least one child; with none, ShowIndexBody(0) indexes an empty list and throws.
        for (int i = 0; i < transform.childCount; i++)
        {
            bodys.Add(transform.GetChild(i).gameObject);
        }

        ShowIndexBody(nowIndex);

        StartCoroutine("Anim");

    }
    IEnumerator Anim()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.3f);

            nowIndex++;
            // Wraps the frame index: with 3 children the frames run 0, 1, 2, 0, 1 and so on.
            if (nowIndex >= bodys.Count)
            {
                nowIndex = 0;
            }

            ShowIndexBody(nowIndex);
        }
    }

    public void Die()
    {
        transform.DOScale(0,0.5f).OnComplete(delegate() {

            // Deactivating the object also halts the Anim coroutine.
            gameObject.SetActive(false);

        });
    }

    void ShowIndexBody(int index)
    {
        for (int i = 0; i < bodys.Count; i++)
        {
            bodys[i].SetActive(false);
        }
        bodys[index].SetActive(true);
    }

    private void Reset()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }
}
