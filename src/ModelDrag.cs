/*
 * Lets the player drag an object with the mouse. Start keeps only the box collider type that
 * matches dimensionality, removing the other type and adding the needed one if absent, since
 * Unity's mouse events need a collider. While the button is held, OnMouseDrag puts the object
 * under the pointer in x and y and keeps its own z.
 */
using UnityEngine;

//将物体拖拽到指定目标 挂载到 需要拖拽的物体上
public class ModelDrag : MonoBehaviour
{

    [SerializeField] Dimensionality dimensionality;
    BoxCollider2D box2D;
    BoxCollider box;
    public bool isClick;
    [SerializeField] Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        box2D = transform.GetComponent<BoxCollider2D>();
        box = transform.GetComponent<BoxCollider>();

        if (dimensionality == Dimensionality._2D)
        {
            if (box != null)
                Destroy(box);
            if (box2D == null)
            {
                box2D = gameObject.AddComponent<BoxCollider2D>();
            }
        }
        if (dimensionality == Dimensionality._3D)
        {
            if (box2D != null)
                Destroy(box2D);
            if (box == null)
            {
                box = gameObject.AddComponent<BoxCollider>();
            }
        }


    }
    private void OnMouseDown() { isClick = true; }
    private void OnMouseDrag()
    {
        if (isClick)
        {
            //鼠标在世界中的位置
            Vector2 mouseScreenPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //获取物体原本的Z轴
            var newPostion = new Vector3(mouseScreenPosition.x, mouseScreenPosition.y, transform.position.z);

            // Offset is added after the pointer position on every drag frame, so the object stays
            // shifted from the cursor by that amount, z included.
            transform.position = newPostion + offset;
        }


    }
    private void OnMouseUp() { isClick = false; }
}
