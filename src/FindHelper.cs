/*
 * Searches depth-first for a descendant transform by name, checking direct children with Find
 * before recursing into each child in order. The generic form also makes sure the found object has
 * the component.
 */
using UnityEngine;

public class FindHelper : MonoBehaviour
{
    public static Transform FindChild(Transform goParent, string goName)
    {
        Transform goChild = goParent.Find(goName);
        if (goChild != null)
        {
            return goChild;
        }
        Transform retObj = null;
        for (int i = 0; i < goParent.childCount; i++)
        {
            retObj = FindChild(goParent.GetChild(i), goName);
            if (retObj != null)
            {
                return retObj;
            }
        }
        return null;
    }

    public static T FindChild<T>(Transform goParent, string goName) where T : Component
    {
        Transform goChild = FindChild(goParent, goName);
        if (goChild != null)
        {
            if (goChild.GetComponent<T>() == null)
            {
                // Adds the component when it is missing, so the result is non-null whenever the
                // name is found.
                goChild.gameObject.AddComponent<T>();
            }
            return goChild.GetComponent<T>();
        }
        return null;
    }
}
