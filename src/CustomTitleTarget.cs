/*
 * Turns MyTitle's child-added and child-removed events into one isTitleIn callback. It passes true
 * or false only when the child has a CustomTitle whose thisTitle equals this one's, and ignores
 * other children.
 */
using System;
using UnityEngine;

public class CustomTitleTarget : MonoBehaviour
{
    public string thisTitle;

    public Action<bool> isTitleIn;

    private void Start()
    {
        GetComponent<MyTitle>().onChildAdded.AddListener((inGoods) =>
        {
            if (inGoods.GetComponent<CustomTitle>() != null && inGoods.GetComponent<CustomTitle>().thisTitle == thisTitle)
            {
                isTitleIn?.Invoke(true);
            }
        });
        GetComponent<MyTitle>().onChildRemoved.AddListener((outGoods) =>
        {
            if (outGoods.GetComponent<CustomTitle>() != null && outGoods.GetComponent<CustomTitle>().thisTitle == thisTitle)
            {
                isTitleIn?.Invoke(false);
            }
        });
    }
}
