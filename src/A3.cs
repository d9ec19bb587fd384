using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SceneManagement;
#endif

[ExecuteInEditMode]
public class A3 : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUILayout.Button("执行"))
        {
            GameObject newObj = new GameObject("Obj");
            newObj.transform.position = MyUtil.GetDownPoint(GetComponent<SpriteRenderer>().bounds);
            newObj.transform.SetSiblingIndex(transform.GetSiblingIndex());
            transform.SetParent(newObj.transform);

            newObj.AddComponent<UnityEngine.Rendering.SortingGroup>();

            BoxCollider bc = newObj.AddComponent<BoxCollider>();
            bc.center = new Vector3(0, GetComponent<SpriteRenderer>().bounds.extents.y, 0);
            bc.size = GetComponent<SpriteRenderer>().bounds.size;
            

            GameObject groundColl = new GameObject("GroundColl");
            groundColl.transform.SetParent(newObj.transform);
            groundColl.transform.localPosition = Vector3.zero;
            groundColl.AddComponent<BoxCollider2D>();
            groundColl.transform.SetAsFirstSibling();

            DestroyImmediate(this);
        }
    }
}
