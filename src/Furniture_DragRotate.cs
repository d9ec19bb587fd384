/*
 * Rotates rotateTf around its own position while the pointer drags, and turns reverseTf the
 * opposite way by the same amount. OnMouseDown records the first point and blocks camera movement.
 * Each OnMouseDrag applies the angle between the previous and current pointer directions.
 * OnMouseUp lets the camera move again.
 */
using UnityEngine;


public class Furniture_DragRotate : DragRotate
{
    public Transform rotateTf;
    public Transform reverseTf;
    private Vector3 LastLicalEulerAngle;

    private void Start()
    {
        // This is the baseline for the per-frame angle change that is passed on to reverseTf.
        LastLicalEulerAngle = rotateTf.localEulerAngles;
        cam = Camera.main;
    }

    protected override void OnMouseDown()
    {
        MonoSingleton<MoveCam>.Instance.SetCanUse(false);
        Vector3 touchPos = cam.ScreenToWorldPoint(Input.mousePosition);
        // Z is replaced with the pivot's z so the direction vectors lie in the rotation plane.
        startTouchPos = this.touchPos = new Vector3(touchPos.x, touchPos.y, rotateTf.position.z);
        lastPos = startTouchPos;
    }

    protected override void OnMouseDrag()
    {
        Vector3 touchPos = cam.ScreenToWorldPoint(Input.mousePosition);
        this.touchPos =new Vector3(touchPos.x, touchPos.y, rotateTf.position.z);
        Vector2 from = rotateTf.position - lastPos;
        Vector2 to = rotateTf.position - this.touchPos;
        // FromToRotation between the pivot-to-pointer directions of the last and current frames
        // gives only this frame's angular step.
        rotateTf.localRotation = rotateTf.localRotation * Quaternion.FromToRotation(from, to);

        // Equal limits mean the rotation is not clamped.
        if(leftRotate != rightRotate)
            rotateTf.localRotation = Quaternion.Euler(rotateTf.localRotation.eulerAngles.x,
                                                                                 rotateTf.localRotation.eulerAngles.y,
                                                                                 ClampAngle(rotateTf.localRotation.eulerAngles.z, leftRotate, rightRotate));

        lastPos = this.touchPos;

        OnDragRotate?.Invoke();

        // Subtracting the local angle change keeps reverseTf visually still. For example, if
        // rotateTf goes from z 10 to 25, reverseTf's z drops by 15.
        reverseTf.eulerAngles -= rotateTf.localEulerAngles - LastLicalEulerAngle;
        LastLicalEulerAngle = rotateTf.localEulerAngles;
    }

    protected override void OnMouseUp()
    {
        MonoSingleton<MoveCam>.Instance.canUse = true;
    }
}
