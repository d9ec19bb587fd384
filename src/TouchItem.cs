/*
 * A pressable object that TouchFrame drives: it joins TouchFrame's list while enabled, and
 * TouchFrame assigns its finger, sets touchOn and fires its events. While held, Update follows
 * that finger, stores its world position at the object's own z, and unless the press started over
 * UI, drags the object with offset when canMove and calls the OnTouchDrag hook.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
///【触摸物体。】
/// 需要使物体具有碰撞器才可使用物体的触摸。
/// </summary>
public class TouchItem : MonoBehaviour
{
    Collider _coll;
    /// <summary>是否能拖动走</summary>
    public bool canMove;

    [HeaderAttribute("偏移量")]
    [TooltipAttribute("这是一个物体与手指的偏移量！")]
    [SerializeField]
    public Vector3 offset;

    public bool touchOn;
    /// <summary>
    /// -1 means no finger; TouchFrame assigns one only while this is negative.
    /// </summary>
    public int FingerID = -1;
    public bool ignoreUI;
    [HideInInspector] public bool hitUI;
    [HideInInspector] public UnityEvent MyOnTouchDown, MyOnTouchClick, MyOnTouchUp;

    public Vector3 startTouchPos_W;
    public Vector3 touchPos_W;
    public Vector2 touchPos;

    protected DragMoveCam dragMoveCam;

    public Collider Coll
    {
        get
        {
            if (_coll == null)
            {
                // Looks only for a BoxCollider, cached after it is first found.
                _coll = gameObject.GetComponent<BoxCollider>();
            }
            return _coll;
        }
    }

    protected virtual void Start()
    {
        dragMoveCam = GetComponent<DragMoveCam>();
    }

    protected virtual void OnEnable()
    {
        // Requires a TouchFrame instance; membership in its list is what lets ended touches
        // release this item.
        MonoSingleton<TouchFrame>.Instance.touchItems.Add(this);
    }
    protected virtual void OnDisable()
    {
        MonoSingleton<TouchFrame>.Instance.touchItems.Remove(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (touchOn)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == FingerID)
                {
                    touchPos = Input.GetTouch(i).position;
                    Vector3 touchPos_W = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    this.touchPos_W = new Vector3(touchPos_W.x, touchPos_W.y, transform.position.z);
                    if (!hitUI)
                    {
                        if (canMove)
                        {
                            DragMove();
                        }
                        OnTouchDrag();
                    }
                }
            }
        }
    }

    public virtual void DragMove()
    {
        transform.position = touchPos_W + offset;
        // Calls MouseDrag on a DragMoveCam of the same object, if Start found one.
        dragMoveCam?.MouseDrag();
    }

    public virtual void OnTouchDrag()
    {

    }

    public virtual void SetCanDrag(bool canDrag)
    {
        // A disabled collider is missed by TouchFrame's raycast, so the item can't be pressed.
        Coll.enabled = canDrag;
    }
}
