using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 专门用于 主场景那部分  UI正在旋转
/// 鼠标按下时旋转一下，拖拽时按鼠标纵向移动旋转
/// </summary>
public class Rotate_Util : MonoBehaviour
{
    float Speed = 500f;
    float z;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnMouseDown(BaseEventData data)
    {
        z = Time.deltaTime * Speed;
        transform.Rotate(new Vector3(0, 0, z));
    }
    public void OnMouseDrag(BaseEventData data)
    {
        float temp = Input.GetAxis("Mouse Y");
        // Moving the mouse up turns the object the negative z way. The angle is scaled by frame
        // time, so it is about 500 degrees per second of input.
        z = Time.deltaTime * Speed * -temp;
        transform.Rotate(new Vector3(0, 0, z));
    }
}
