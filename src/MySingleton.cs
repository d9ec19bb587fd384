using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LoadingScene : MonoBehaviour
{
    public UnityEngine.UI.Slider processBar;
    AsyncOperation async;//异步对象
    int nowProcess = 0;
    public UnityEngine.UI.Image image;
    void Start()
    {
        //加载场景无卡顿 进度条正常
        StartCoroutine(loadScene());

    }
    IEnumerator loadScene()
    {
        print(1111111112);
        // LoadSceneAsync reads scenename.SceneName, so it has to be set before this object starts.
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenename.SceneName);//调用异步方法开始加载
        // With activation held back, progress stops at 0.9 and the scene waits until Update sets
        // this back to true once the bar reaches 100.
        async.allowSceneActivation = false;
        yield return async;
    }

    private void Update()
    {
        if (async == null)
        {

            return;
        }

        int tempProcess;
        // Progress never goes past 0.9 while activation is held, so 0.9 or more counts as full.
        // For example, 0.45 gives 45.
        if (async.progress < 0.9f)
        {
            tempProcess = (int)(async.progress * 100);
        }
        else
        {
            tempProcess = 100;
        }
        // The shown value climbs by one per frame toward the real value, so the bar takes at least
        // 100 frames to fill.
        if (nowProcess < tempProcess)
        {
            nowProcess += 1;
        }
        if (image != null)
        {
            image.color = new Color(1, 1, 1, (float)nowProcess / 100);
        }
        if (processBar != null)
        {
            processBar.value = (float)nowProcess / 100;
        }
        // The scene only activates after the displayed value reaches 100, never directly on the
        // real progress.
        if (nowProcess == 100)
        {
            async.allowSceneActivation = true;

        }

    }
}
public class scenename
{
    public static string SceneName;
    public static bool needClone;
}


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
        // The collider of the other kind is removed only when the matching kind is missing.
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
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                // A 3D ray never meets a Collider2D, so a 2D button is found by the 2D query.
                if (_space == _Space._2D)
                {
                    RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray);
                    if (hit2D && hit2D.collider.gameObject == this.gameObject)
                    {
                        FingerID = Input.GetTouch(i).fingerId;
                    }
                }
                else if (Physics.Raycast(ray, out RaycastHit hit))
                {
                    // The finger that began on this object is remembered, and the click fires only
                    // when that same finger ends.
                    if (hit.collider.gameObject == this.gameObject)
                    {
                        FingerID = Input.GetTouch(i).fingerId;
                        print("有" + Input.touchCount + "手指" + FingerID + this.name);
                    }
                }

            }
            if (FingerID >= 0)
            {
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

        // Only the collider for the chosen dimension is kept. OnMouseDown and OnMouseDrag need a
        // collider to fire.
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

            transform.position = newPostion + offset;
        }


    }
    private void OnMouseUp() { isClick = false; }
}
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
public class ShakeCamera : MonoBehaviour
{

    public bool isShake;

    public float ShakeScale = 1;

    private static ShakeCamera _instance;

    public static GameObject go;
    float time = 1f;

    static Vector3 goStartPos;

    /// <summary>
    /// 如果需要震动的物体产生变化，请在调用此方法前给go赋值
    /// </summary>
    /// <returns></returns>
    public static ShakeCamera GetInstance()
    {
        if (_instance == null)
        {
            if (go == null)
            {
                go = Camera.main.gameObject;
                Debug.LogWarning("震动的物体是相机，请注意这是您想要的吗？");
            }
            goStartPos = go.transform.position;
            _instance = go.AddComponent<ShakeCamera>();


        }
        return _instance;

    }
    Vector3 deltaPos = Vector3.zero;
    private void Update()
    {
        if (isShake)
        {
            time -= Time.deltaTime;
            if (time < 0)
            {
                // 设置多长时间
                time = 1f;

                // 震动结束
                isShake = false;

                // 相机恢复为原来的位置
                transform.position = goStartPos;
                deltaPos = Vector3.zero;
                return;
            }
            // 先减去上一次产生随机在范围内的值
            transform.localPosition -= deltaPos * ShakeScale;

            // 再产生一个随机值
            deltaPos = UnityEngine.Random.insideUnitSphere / 3 * ShakeScale;

            // 将相机移动到这个随机值范围内
            transform.localPosition += deltaPos * ShakeScale;
        }
    }

}
public class SpriteButton : MonoBehaviour
{
    SpriteRenderer Sr;
    public UnityEngine.Events.UnityEvent MyOnClick;
    List<SpriteRenderer> AllSpriteBtn = new List<SpriteRenderer>();
    int MaxLayer = -10000;

    private void Start()
    {
        Sr = GetComponent<SpriteRenderer>();
        // Only buttons that exist when this Start runs are compared.
        var temp = FindObjectsOfType<SpriteButton>();
        for (int i = 0; i < temp.Length; i++)
            AllSpriteBtn.Add(temp[i].transform.GetComponent<SpriteRenderer>());

    }
    void Update()
    {
        if (Util.CommonUtil.SpriteBtn(Sr))
        {
            MaxLayer = -10000;
            for (int i = 0; i < AllSpriteBtn.Count; i++)
            {
                // MaxLayer keeps the highest sortingOrder among the buttons under the pointer,
                // passing over those destroyed since. A click fires only on the topmost of them.
                if (AllSpriteBtn[i] != null && AllSpriteBtn[i].sortingOrder > MaxLayer && Util.CommonUtil.SpriteBtn(AllSpriteBtn[i]))
                {
                    MaxLayer = AllSpriteBtn[i].sortingOrder;
                }
            }
            if (Sr.sortingOrder == MaxLayer)
                MyOnClick.Invoke();
        }
    }
}

public class Translate : MonoBehaviour
{
    public GameObject G;
    private float t;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        t = 3;
        G.transform.Rotate(new Vector3(0, 0, t));
    }
}
public class UIChange : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    private SpriteRenderer SpriteRenderer;

    void Start()
    {

    }

    // Update is called once per frame  
    void Update()
    {

    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData data)
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData data)
    {
        this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }
}
//所有的图片 滚动特效 挂载在Toggle_Item上，材质球用UI/Unlit/Text
//修改的话就是颜色变化了
public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    private UI_Control_ScrollFlow parent;



    [HideInInspector] public RectTransform rect;

    public UnityEngine.UI.Image img;
    public float v;
    //默认横坐标 position x
    private Vector3 p;
    //aka scale
    private Vector3 s;
    //aka scale value
    public float sv;
    private Color color;


    /// <summary>
    /// Init must run before Drag, because Drag uses rect, img and parent.
    /// </summary>
    public void Init(UI_Control_ScrollFlow _parent)
    {
        rect = GetComponent<RectTransform>();
        img = GetComponent<UnityEngine.UI.Image>();
        parent = _parent;
        // The base color is kept so Drag changes only its alpha.
        color = img.color;
    }

    public void Drag(float value)
    {
        // v adds up every drag, and position, alpha and scale are all worked out from it by the
        // parent.
        v += value;

        p = rect.localPosition;
        p.x = parent.GetPosition(v);
        rect.localPosition = p;

        color.a = parent.GetApa(v);
        img.color = color;

        sv = parent.GetScale(v);
        s.x = sv;
        s.y = sv;
        s.z = 1;
        rect.localScale = s;
    }
}

public class scale : MonoBehaviour
{
    private float Value = 1;
    public float time;
    public float speed = 0.6f;
    private bool is_scale;//切换大小移动的判断
    private int id = 0;//id显示此时scale执行的次数；
    public float scaletiem = 2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        // Pulsing starts only after scaletiem seconds. It then swings between 0.85 and 1. At speed
        // 0.6, one swing takes about 0.25 s.
        if (time >= scaletiem)
        {
            if (Value >= 1)
                is_scale = true;
            else if (Value <= 0.85f)
                is_scale = false;
            if (is_scale == true)
                Value -= Time.deltaTime * speed;
            else
                Value += Time.deltaTime * speed;
            id++;
            this.transform.localScale = new Vector3(Value, Value, Value);
        }
    }
}
public class NeverIn : Vessel
{
    public bool isXFirst;
    public override void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
    }
}
public class Trash : Vessel
{
    Transform gaizi;
    public override void InHitSth_Drag()
    {
        gaizi = transform.Find("Gaizi");
        if (gaizi != null)
        {
            if (gaizi.localPosition.y != 0.3f)
            {
                // The lid opens while goods are dragged over the can. RemoveHitSth_Drag closes it
                // when the hover countdown ends.
                gaizi.DOLocalMoveY(0.3f, 0.2f);
            }
        }
    }
    public override void RemoveHitSth_Drag()
    {
        if (gaizi != null)
        {
            if (gaizi.localPosition.y == 0.3f)
            {
                gaizi.DOLocalMoveY(0f, 0.2f);
            }
        }
    }
    public override void InVessel(Transform tran, Vector3 dropPos)
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.PutInTrash, true, false);
        tran.GetComponent<Goods>().wasInVessels.Add(GetComponent<Collider2D>());
        // Y takes 0.5 s and X takes 0.3 s. The tweens are kept on the Goods so they can be killed
        // once the item has shrunk.
        tran.GetComponent<Goods>().moveY_Tween = tran.transform.DOMoveY(transform.GetChild(0).position.y, 0.5f);
        tran.GetComponent<Goods>().moveX_Tween = tran.transform.DOMoveX(transform.GetChild(0).position.x, 0.3f);
        // The collider is turned off so the item can't be picked up or hit again while it falls
        // in.
        tran.GetComponent<Collider>().enabled = false;
        // Shrinking runs from 0.3 s to 0.8 s. The lid closes 0.5 s after that.
        tran.transform.DOScale(0f, 0.5f).SetDelay(0.3f).OnComplete(() =>
        {
            tran.GetComponent<Goods>().moveY_Tween.Kill();
            tran.GetComponent<Goods>().moveX_Tween.Kill();
            if (transform.Find("Gaizi") != null)
                transform.Find("Gaizi").DOLocalMoveY(0f, 0.2f).SetDelay(0.5f);
            tran.GetComponent<Goods>().OnInTrash?.Invoke();
        });
    }
    /// <summary>
    /// Editor defaults for a trash can: one point, eased drop.
    /// </summary>
    void Reset()
    {
        Mytitle = _MyTitleEnum.trash;
        pointCount = 1;
        putInEase = Ease.OutCubic;
    }
}
/// <summary>
/// 表示玩家在容纳器里面，把某物品发给上层borad
/// </summary>
public class Vessel : MyTitle
{

    bool counting = false;
    float leftTime;

    public virtual void InVessel(Transform tran)
    {
        InVessel(tran, tran.position);
    }

    public virtual void InVessel(Transform tran, Vector3 dropPos)
    {
        Goods fromTran_Goods = tran.GetComponent<Goods>();
        fromTran_Goods.wasInVessels.Add(GetComponent<Collider2D>());
        // A truthy result is the item pushed out to make room. It leaves by the route set in
        // howDoWenSetFull.
        Transform outTransform = PutInSth(fromTran_Goods);
        if (outTransform)
        {
            Goods outTran_Goods = outTransform.GetComponent<Goods>();
            outTran_Goods.OutVesselAnim();
            switch (howDoWenSetFull)
            {
                case SetFull.useGroundLine:
                    MonoSingleton<MyGroundLine>.Instance.DropDown(outTransform);
                    break;
                case SetFull.useEndPos:
                    // Here z is set to endPos.y, as in the DOMove below.
                    outTransform.position = new Vector3(outTransform.position.x, outTransform.position.y, endPos.y);
                    if (endPos.y < outTransform.transform.position.y)
                    {
                        outTran_Goods.moveX_Tween = outTransform.DOMoveX(endPos.x, 0.3f);
                        // The fall time is the square root of the height over 2. For example, 4
                        // units gives 1 s, and FallDown gets 0.3 s. The height is positive in this
                        // branch.
                        float distance = Mathf.Sqrt(outTransform.transform.position.y - endPos.y)/2;
                        outTran_Goods.moveY_Tween = outTransform.DOMoveY(endPos.y, distance).SetEase(Ease.OutBounce);
                        outTran_Goods.FallDown(distance*0.3f);
                    }
                    else
                    {
                        outTran_Goods.move_Tween = outTransform.DOMove(new Vector3(endPos.x, endPos.y, endPos.y), 0.2f);
                    }
                    break;
                case SetFull.toOtherBox:
                    outTran_Goods.HitVessel();
                    break;
            }
            onVesselFull?.Invoke(outTransform);
        }
        HowDoInVessel(tran, dropPos);
    }
    /// <summary>
    /// 用于执行碰撞之后要做的事情
    /// </summary>
    /// <param name="tran"></param>
    public virtual void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
        MonoSingleton<HitSth>.Instance._HitRock(tran.GetComponent<Collider>(), dropPos, this, out _);
    }
    public void HitSth_Drag()
    {
        // Each call pushes the deadline back to 0.5 s. Only one countdown runs, so
        // RemoveHitSth_Drag fires 0.5 s after the last call. The call has to repeat each frame
        // while hovering.
        leftTime = 0.5f;
        if (!counting)
        {
            InHitSth_Drag();
            StartCoroutine(HitCountDown());
            counting = true;
        }
    }
    public virtual void InHitSth_Drag()
    {
    }
    public virtual void RemoveHitSth_Drag()
    {
    }
    IEnumerator HitCountDown()
    {
        while (true)
        {
            leftTime -= Time.deltaTime;
            yield return null;
            if (leftTime <= 0)
            {
                RemoveHitSth_Drag();
                counting = false;
                break;
            }
        }
    }
}
public class Vessel_PRS : Vessel
{
    Transform point_Tf;
    protected override void Start()
    {
        base.Start();
        point_Tf = transform.GetChild(0);
        onChildAdded.AddListener((inGoods) =>
        {
            // Old tweens are killed first so two of them never drive the same rotation or scale.
            inGoods.rotateTween.Kill();
            inGoods.scaleTween.Kill();
            // Goods settle to the local rotation and scale of child 0.
            inGoods.rotateTween = inGoods.transform.DOLocalRotate(point_Tf.localEulerAngles, 0.2f);
            inGoods.scaleTween = inGoods.transform.DOScale(point_Tf.localScale, 0.2f);
        });
    }
    /// <summary>
    /// Editor defaults: it holds one item in one point, with onlyInclude set.
    /// </summary>
    protected virtual void Reset()
    {
        maxCount = 1;
        pointCount = 1;
        onlyInclude = true;
    }
}
