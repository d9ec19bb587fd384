/*
 * Drags the main camera horizontally with one finger that no touchable item owns, keeping its
 * height on a polyline made from the "CamPath" children of the active scene. TouchFrame feeds it
 * TouchDown and TouchUp; Update then moves the camera by the finger's world delta, clamped between
 * leftRange and rightDownRange minus half a screen width, with a rubber-band zone of smothDis past
 * each wall. On release it either springs back with HuiTan when the drag ended in that zone, or
 * glides on with an inertia tween.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MoveCam : MonoSingleton<MoveCam>
{
    public float moveScale = 1;
    public float smothDis = 1;
    public bool canUse = true;

    Vector3 lastRefPos, nowRefPos;
    float disBetweenFrame;
    int fingerID = -1;
    Tweener camTween;
    public bool ignoreUI;

    Transform _camPath_Tf;
    /// <summary>
    /// Rebuilt by the camPath_Tf setter from the path's children in child order; cleared when the
    /// path is null.
    /// </summary>
    public List<Transform> camPathPoints = new List<Transform>();
    public Transform camPath_Tf
    {
        get => _camPath_Tf;
        set
        {
            _camPath_Tf = value;
            camPathPoints.Clear();
            if (_camPath_Tf)
            {
                for (int i = 0; i < _camPath_Tf.childCount; i++)
                {
                    camPathPoints.Add(_camPath_Tf.GetChild(i));
                }
            }
        }
    }

    private void Start()
    {
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (sceneType) =>
        {
            // Each scene load re-reads the path and recomputes canUse.
            camPath_Tf = MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf.Find("CamPath");
            SetCanUse();
        };
        MonoSingleton<MyEvent>.Instance.GetMyData += () =>
        {
            MyUtil.SetY(Camera.main.transform, 0);
        };
    }

    public  float GetYPosInLine()
    {
        return GetYPosInLine(Camera.main.transform.position.x);
    }

    public float GetYPosInLine(float camPosX_W)
    {
        // Without a path the camera keeps its current height.
        if (!camPath_Tf)
        {
            return Camera.main.transform.position.y;
        }
        // Outside the path's range the camera keeps the height of the nearer end.
        if (camPosX_W <= camPathPoints[0].position.x)
        {
            return camPathPoints[0].position.y;
        }
        if (camPosX_W > camPathPoints[camPathPoints.Count - 1].position.x)
        {
            return camPathPoints[camPathPoints.Count - 1].position.y;
        }
        // Linear interpolation on the segment whose child-order neighbours bracket x: points (0,0)
        // and (10,2) at x = 5 give 5/10 * 2 + 0 = 1.
        Vector3 front = camPathPoints[0].position, back = camPathPoints[0].position;
        for (int i = 0; i < camPathPoints.Count - 1; i++)
        {
            if (camPosX_W > camPathPoints[i].position.x && camPosX_W <= camPathPoints[i + 1].position.x)
            {
                front = camPathPoints[i].position;
                back = camPathPoints[i + 1].position;
            }
        }
        return (camPosX_W - front.x) / (back.x - front.x) * (back.y - front.y) + front.y;
    }

    public void SetCanUse(bool canUse = true)
    {
        // Dragging is enabled only when requested and the active scene has a child named "Left".
        this.canUse = canUse && MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf?.Find("Left");
    }

    public void SetIgnoreUI(bool isIgnoreUI)
    {
        ignoreUI = isIgnoreUI;
    }

    public void TouchDown(Touch touch)
    {
        if (!ignoreUI)
        {
            if (DontDestory.IsPointerHitUI(touch.position))
            {
                return;
            }
        }

        // While it already tracks a finger, a new finger takes over only when no TouchItem holds a
        // finger.
        if (!canUse || (fingerID >= 0 && MonoSingleton<TouchFrame>.Instance.fingerCount > 0))
        {
            return;
        }

        fingerID = touch.fingerId;

        // Stops any running glide or spring-back so the finger has control.
        camTween.Kill(); camTween = null;

        // Both are set equal so the first drag frame has zero delta.
        nowRefPos = lastRefPos = MonoSingleton<MyGlobal>.Instance.referenceCamera.ScreenToWorldPoint(touch.position);
    }

    public void TouchUp(Touch touch)
    {
        if (!canUse || fingerID != touch.fingerId)
        {
            return;
        }

        fingerID = -1;

        // moveScale below 1 means the last frame was in the rubber-band zone, so the camera
        // springs back and the scale resets.
        if (moveScale < 1)
        {
            HuiTan();
            moveScale = 1;
        }
        else
        {
            if (camTween == null)
            {
                // The glide goes five times the last frame's delta, clamped inside the walls, over
                // 0.3 s per unit of delta: a delta of 0.4 moves 2 units in 0.12 s. If a tween is
                // still running, no glide starts.
                float endX = Mathf.Clamp(Camera.main.transform.position.x + disBetweenFrame * 5,
                    MonoSingleton<MyGlobal>.Instance.leftRange.position.x + MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World,
                    MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x - MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World);
                camTween = Camera.main.transform.DOMoveX(endX, Mathf.Abs(disBetweenFrame) * .3f).OnUpdate(() =>
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, GetYPosInLine(),
                        Camera.main.transform.position.z);
                });
            }
        }
    }

    void Update()
    {
        // Clears a tracked finger once the screen has no touches.
        if (Input.touchCount <= 0 && fingerID >= 0)
        {
            fingerID = -1;
        }

        if (fingerID < 0 || !canUse)
        {
            return;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId== fingerID)
            {
                nowRefPos = MonoSingleton<MyGlobal>.Instance.referenceCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
                if (!ignoreUI)
                {
                    if (DontDestory.IsPointerHitUI(Input.GetTouch(i).position))
                    {
                        return;
                    }
                }

                Vector3 toPos = Camera.main.transform.position;
                // The camera moves opposite to the finger, scaled by moveScale, and may pass each
                // wall by up to smothDis.
                toPos.x = Mathf.Clamp(Camera.main.transform.position.x - (nowRefPos - lastRefPos).x * moveScale,
                    MonoSingleton<MyGlobal>.Instance.leftRange.position.x + MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World - smothDis,
                    MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x - MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World + smothDis);
                toPos.y = GetYPosInLine();
                if (toPos.x < MonoSingleton<MyGlobal>.Instance.leftRange.position.x + MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World)
                {
                    float disToWall = Mathf.Abs(toPos.x - MonoSingleton<MyGlobal>.Instance.leftRange.position.x -
                        MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World);
                    // Past the left wall and still pulling further, movement stops beyond smothDis
                    // or is damped: with smothDis 1 and 0.5 past, the scale is 0.1 / 1.5 ≈ 0.067.
                    // Pulling back restores full speed.
                    if (lastRefPos.x < nowRefPos.x)
                    {
                        if (disToWall > smothDis)
                        {
                            moveScale = 0;
                        }
                        else
                        {
                            moveScale = 0.1f / (disToWall + smothDis);
                        }
                    }
                    else
                    {
                        moveScale = 1;
                    }
                }
                else if (toPos.x > MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x - MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World)
                {
                    float disToWall = Mathf.Abs(toPos.x - MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x +
                        MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World);
                    // Mirrors the left-wall damping for the right wall.
                    if (lastRefPos.x > nowRefPos.x)
                    {
                        if (disToWall > smothDis)
                        {
                            moveScale = 0;
                        }
                        else
                        {
                            moveScale = 0.1f / (disToWall + smothDis);
                        }
                    }
                    else
                    {
                        moveScale = 1;
                    }
                }
                Camera.main.transform.position = toPos;
                // Positive when the finger moved left; TouchUp uses it for the glide.
                disBetweenFrame = lastRefPos.x - nowRefPos.x;
                lastRefPos = nowRefPos;
            }
        }
       
    }

    /// <summary>
    /// Tweens back over 0.2 s so the view edge lines up with whichever range edge the viewport
    /// passed, left checked first.
    /// </summary>
    void HuiTan()
    {
        if (Camera.main.ViewportToWorldPoint((Vector3.zero)).x < MonoSingleton<MyGlobal>.Instance.leftRange.position.x)
        {
            camTween = Camera.main.transform.DOMoveX(MonoSingleton<MyGlobal>.Instance.leftRange.position.x +
                MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World, .2f);
        }
        else
        {
            if (Camera.main.ViewportToWorldPoint((Vector3.one)).x > MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x)
            {
                camTween = Camera.main.transform.DOMoveX(MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x
                    - MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World, .2f);
            }
        }
    }
}
