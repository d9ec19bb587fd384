/*
 * Turns a touch on this object into a click. Awake keeps only the collider that matches _space and
 * makes sure MyOnClick exists. Update raycasts each new touch from the main camera, remembers the
 * finger that hit this object, and invokes MyOnClick when that finger lifts. Only touches are
 * read, not the mouse.
 */
using UnityEngine;

//Button或Image/Sprite点击时  挂载到Button或Image/Sprite
//球的接住：挂载到需要接住的球  挂载到其他物体，并指定需要接住的球，使其为逻辑上的子物体
//玩家点击性格小球   
//Button
public class ModelButton : MonoBehaviour
{
    Collider Box;//3D碰撞器
    Collider2D Box2D;//2D碰撞器
    public UnityEngine.Events.UnityEvent MyOnClick;
    public bool isClick;
    public _Space _space;
    /// <summary>
    /// int.MinValue means no finger is tracked. Finger ids are never negative, so the FingerID >= 0
    /// check in Update skips the release test.
    /// </summary>
    private int FingerID = int.MinValue;
    private Vector3 MouseDownPos;

    private void Awake()
    {
        //判断是2D还是3D
        Box = GetComponent<Collider>();
        Box2D = GetComponent<Collider2D>();
        // In 3D mode, a lone Collider2D is removed; in 2D mode, a lone 3D Collider is removed. An
        // object with both kinds keeps both.
        if (_space == _Space._3D)
        {
            if (Box == null && Box2D != null)
            {
                DestroyImmediate(Box2D);
            }
        }
        else
        {
            if (Box2D == null && Box != null)
            {
                DestroyImmediate(Box);
                print(Box);
            }
        }

        // Update invokes MyOnClick without checking for null.
        if (MyOnClick == null)
        {
            MyOnClick = new UnityEngine.Events.UnityEvent();
        }

    }

    private void AddColl()
    {
        print(Box);
        if (_space == _Space._2D)
        {
            if (Box2D == null)
                Box2D = gameObject.AddComponent<PolygonCollider2D>();
        }
        else
        {
            if (Box == null)
                Box = gameObject.AddComponent<BoxCollider>();
        }

    }
    void Update()
    {
        //如果手指点击了当前物体
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // The ray needs a camera tagged MainCamera.
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                // A 3D ray never meets a Collider2D, so a 2D button is found by the 2D query.
                if (_space == _Space._2D)
                {
                    RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray);
                    if (hit2D && hit2D.collider.gameObject == this.gameObject)
                    {
                        // If several touches begin on this object in one frame, the last one is
                        // kept.
                        FingerID = Input.GetTouch(i).fingerId;
                    }
                }
                else if (Physics.Raycast(ray, out RaycastHit hit))
                {
                    if (hit.collider.gameObject == this.gameObject)
                    {
                        FingerID = Input.GetTouch(i).fingerId;
                        print("有" + Input.touchCount + "手指" + FingerID + this.name);
                    }
                }

            }
            if (FingerID >= 0)
            {
                // The click fires when the tracked finger lifts, wherever it is, not only over
                // this object. FingerID is then cleared, so one press gives one click.
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (FingerID == Input.GetTouch(i).fingerId)
                    {
                        print(FingerID + "尝试成功！！");
                        MyOnClick.Invoke();
                        FingerID = int.MinValue;
                    }

                }


            }
        }
    }
}
