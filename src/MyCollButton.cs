/*
 * Turns a collider into a clickable button through Unity's OnMouse callbacks, raising press,
 * release and click UnityEvents. The events are suppressed when the pointer is over UI, unless
 * ignoreUI is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MyCollButton : MonoBehaviour
{
    public bool canClick = true;
    public float canClickDis = 0.5f;
    public UnityEvent OnMouseDown_ = new UnityEvent();
    public UnityEvent OnMouseUp_ = new UnityEvent();
    public UnityEvent OnMouseClick = new UnityEvent();


    public bool ignoreUI = false;
    [HideInInspector]
    public Vector3 touchPos = Vector3.zero;


    private Vector2 mousePos;
    private void Start()
    {
        // OnMouse callbacks need a collider, so a BoxCollider is added if none exists.
        if (!GetComponent<Collider>() && !GetComponent<Collider2D>())
            gameObject.AddComponent<BoxCollider>();
    }

    private void OnMouseDown()
    {
        if (!canClick) return;
        // The sound and the press position are handled before the UI check, so they happen even
        // when the press is over UI.
        MonoSingleton<DontDestory>.Instance.PlayClickSound();
        mousePos = Input.mousePosition;
        if (!ignoreUI && DontDestory.IsPointerHitUI(Input.mousePosition))
            return;
        OnMouseDown_?.Invoke();
    }
    private void OnMouseUp()
    {
        if (!ignoreUI && DontDestory.IsPointerHitUI(Input.mousePosition))
            return;
        OnMouseUp_?.Invoke();
        // A click counts only if the press and release points in world space are closer than
        // canClickDis. For example, (0,0) to (0.3,0.2) is about 0.36, which is under 0.5, so
        // OnMouseClick fires.
        if (Vector2.Distance(Camera.main.ScreenToWorldPoint(mousePos), Camera.main.ScreenToWorldPoint(Input.mousePosition)) < canClickDis && canClick)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchPos = new Vector3(pos.x, pos.y, transform.position.z);
            OnMouseClick?.Invoke();
        }
    }
}
