/*
 * While canMove is set and the touch is inside the right or left screen band, scrolls the main
 * camera sideways. Scrolling stops once the screen edge passes the level's range markers, and Y
 * follows MoveCam's line.
 */
using UnityEngine;


/// <summary>
/// 这个组件出现就代表着拖动物体可以移动相机
/// </summary>
public class DragMoveCam : MonoBehaviour
{

    public bool canMove;

    TouchItem touchItem;

    Transform moveCam;


    void Awake()
    {
        moveCam = Camera.main.transform;
        touchItem = GetComponent<TouchItem>();
    }

    /// <summary>
    /// 拖拽时
    /// </summary>
    public void MouseDrag()
    {
        if (canMove)
        {
            if (touchItem.touchPos.x > MonoSingleton<TouchFrame>.Instance.right_Area_S && Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x < MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x)
            {
                // The step grows with depth into the band: 0.1 plus the distance past right_Area_S
                // divided by centerX_S. For example, 50 past with centerX_S at 500 gives 0.2 per
                // drag call.
                moveCam.position = new Vector3(moveCam.position.x + (0.1f + (touchItem.touchPos.x - MonoSingleton<TouchFrame>.Instance.right_Area_S) / MonoSingleton<TouchFrame>.Instance.centerX_S), MonoSingleton<MoveCam>.Instance.GetYPosInLine(), moveCam.position.z);
            }
            if (touchItem.touchPos.x < MonoSingleton<TouchFrame>.Instance.left_Area_S && Camera.main.ScreenToWorldPoint(Vector3.zero).x > MonoSingleton<MyGlobal>.Instance.leftRange.position.x)
            {
                moveCam.position = new Vector3(moveCam.position.x - (0.1f + (MonoSingleton<TouchFrame>.Instance.left_Area_S - touchItem.touchPos.x) / MonoSingleton<TouchFrame>.Instance.centerX_S), MonoSingleton<MoveCam>.Instance.GetYPosInLine(), moveCam.position.z);
            }
        }
    }
}
