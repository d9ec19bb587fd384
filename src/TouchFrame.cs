/*
 * Routes each frame's touches. A new touch is raycast from the main camera; if it hits a free
 * TouchItem and UI doesn't block it, that item gets the finger, a click sound and MyOnTouchDown,
 * else MoveCam gets the touch. An ended touch releases the items it owns and goes to MoveCam.
 * fingerCount tracks how many items hold a finger and is read by MoveCam.
 */
using System.Collections.Generic;
using UnityEngine;

// 适用于手机点触的脚本。
public class TouchFrame : MonoSingleton<TouchFrame>
{
    public List<TouchItem> touchItems = new List<TouchItem>();
    public int fingerCount;
    //左右区域大小
    public float left_Area_S;
    public float right_Area_S;
    //屏幕X中心点
    public float centerX_S;
    public bool touchItemCanUse = true;
    int touchCount;

    void Start()
    {
        // Screen.width / 2 is integer division, so a width of 1080 gives a center of 540, a left
        // area of 135 and a right area of 945.
        centerX_S = Screen.width / 2;
        left_Area_S = centerX_S * 0.25f;
        right_Area_S = centerX_S * 1.75f;
    }

    public void SetTouchItemCanUse(bool canUse)
    {
        touchItemCanUse = canUse;
    }

    void Update()
    {
        if (touchItemCanUse)
        {
            touchCount = Input.touchCount;
        }
        else
        {
            // With items disabled no touches are read, so the block at the end releases any held
            // items.
            touchCount = 0;
        }

        for (int i = 0; i < touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Only 3D colliders are hit; a hit without a TouchItem, or no hit, is handed to
                // MoveCam.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(i).position), out RaycastHit raycastHit))
                {
                    TouchItem nowTouchObj = raycastHit.collider.GetComponent<TouchItem>();
                    if (nowTouchObj)
                    {
                        nowTouchObj.hitUI = false;
                        if (!nowTouchObj.ignoreUI && DontDestory.IsPointerHitUI(Input.GetTouch(i).position))
                        {
                            nowTouchObj.hitUI = true;
                        }
                        // An item blocked by UI or already held by another finger gets no press,
                        // and the touch is not passed to MoveCam.
                        if ((nowTouchObj.ignoreUI || !nowTouchObj.hitUI) && nowTouchObj.FingerID < 0)
                        {
                            //播放点击声
                            MonoSingleton<DontDestory>.Instance.PlayClickSound();
                            nowTouchObj.FingerID = Input.GetTouch(i).fingerId;
                            fingerCount++;
                            Vector3 pos_Ex = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                            // The start point takes the item's z, so the click test compares x and
                            // y only.
                            nowTouchObj.startTouchPos_W = new Vector3(pos_Ex.x, pos_Ex.y, nowTouchObj.transform.position.z);
                            nowTouchObj.touchOn = true;
                            nowTouchObj.MyOnTouchDown?.Invoke();
                        }
                    }
                    else
                    {
                        MonoSingleton<MoveCam>.Instance.TouchDown(Input.GetTouch(i));
                    }
                }
                else
                {
                    MonoSingleton<MoveCam>.Instance.TouchDown(Input.GetTouch(i));
                }
            }
            else if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                for (int index = 0; index < touchItems.Count; index++)
                {
                    if (touchItems[index].FingerID == Input.GetTouch(i).fingerId)
                    {
                        TouchItem _touchItem = touchItems[index];
                        fingerCount--;
                        _touchItem.touchOn = false;
                        _touchItem.FingerID = -1;
                        _touchItem.MyOnTouchUp?.Invoke();
                        if (_touchItem.ignoreUI || !_touchItem.hitUI)
                        {
                            // A click needs the end position to equal the start exactly; any drag
                            // cancels it.
                            if ((Vector2)_touchItem.startTouchPos_W == (Vector2)_touchItem.touchPos_W)
                            {
                                _touchItem.MyOnTouchClick?.Invoke();
                            }
                        }
                    }
                }
                // Called for every ended touch; MoveCam ignores fingers it doesn't track.
                MonoSingleton<MoveCam>.Instance.TouchUp(Input.GetTouch(i));
            }
        }
        // When no touches are read, every held item is released without a click.
        if (touchCount <= 0 && fingerCount > 0)
        {
            for (int index = 0; index < touchItems.Count; index++)
            {
                if (touchItems[index].FingerID >=0)
                {
                    TouchItem _touchItem = touchItems[index];
                    fingerCount--;
                    _touchItem.touchOn = false;
                    _touchItem.FingerID = -1;
                    _touchItem.MyOnTouchUp?.Invoke();
                }
            }
        }
    }
}
