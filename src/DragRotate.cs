/*
 * Rotates an object about the screen axis as the mouse is dragged around it, and can clamp its z
 * angle. OnMouseDown turns off MoveCam and records the start point. Each OnMouseDrag turns the
 * object by the angle the pointer swept since the last frame, then raises OnDragRotate. OnMouseUp
 * re-enables MoveCam.
 */
using System;
using UnityEngine;
public class DragRotate : MonoBehaviour {
    protected Vector3 lastPos;
    public Camera cam;
    //0 是不限制 左右限制的 范围就是 -360 到 360
    public float leftRotate;
    public float rightRotate;

    public Action OnDragRotate;
    protected Vector3 startTouchPos;
    protected Vector3 touchPos;
    protected virtual void OnMouseDown() {
        MonoSingleton<MoveCam>.Instance.SetCanUse(false);
        Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition);
        // The object's own z is kept, so every stored point lies in the object's plane.
        startTouchPos = touchPos = new Vector3(pos.x,pos.y,transform.position.z);
        lastPos = startTouchPos;
    }
     

    protected virtual void OnMouseDrag() {
        Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition);
        touchPos = new Vector3(pos.x, pos.y, transform.position.z);
        //如果不加z轴，position拿不到值
        Vector2 p_LastPos = transform.position - lastPos;
        Vector2 p_TouchPos = transform.position - touchPos;
        transform.localRotation *= Quaternion.FromToRotation(p_LastPos, p_TouchPos);
        if (leftRotate != rightRotate) //传的的角度一样 就是不限制
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,transform.localRotation.eulerAngles.y, ClampAngle(transform.localRotation.eulerAngles.z, leftRotate, rightRotate));
        lastPos = touchPos;
        OnDragRotate?.Invoke();
    }

    /// <summary>
    /// Maps eulerAngles.z, which reads 0 to 360, into -180..180 before clamping. For example, 350
    /// becomes -10 and stays inside -30..30, while 200 becomes -160 and is clamped to -30.
    /// </summary>
    protected static float ClampAngle(float angle, float min, float max) {
        if (angle < -360f) {
            angle += 360f;
        }
        if (angle > 360f) {
            angle -= 360f;
        }
        if (angle > 180) { //变成 -180 到 180 角的单位
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
    protected virtual void OnMouseUp() {
        MonoSingleton<MoveCam>.Instance.canUse = true;
    }
}
