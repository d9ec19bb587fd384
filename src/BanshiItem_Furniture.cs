/*
 * Lets a slot in the furniture strip be dragged out as a live Furniture object or, while locked,
 * tapped to buy it. A press shrinks the slot and, for an unlocked draggable slot, takes a
 * Furniture instance from GameObjectPool. Dragging more than 100 pixels to the left hands that
 * instance over, and later drags and the release are forwarded to it; a release without a drag-out
 * returns it to the pool. LockThis and UnlockThis add or remove the lock overlay and the grey
 * tint, and UnlockThis charges coin locks against the saved data.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BanshiItem_Furniture : MonoBehaviour
{
    public furnitureType furnitureType;

    public LockType_Furniture lockType;

    public FurnitureSiteType siteType;

    private GameObject furniture_Obj;

    private Color startColor;

    private Furniture toy_TC;

    public bool alighAtBottom;

    protected Vector2 startTouchPos;

    protected Vector2 touchPos;

    public bool canDrag = true;

    public bool isDragOut;

    protected bool isHitUI;

    private GameObject lock_Obj;

    private Tweener lock_shakeTween;

    public GameObject Furniture_Obj
    {
        get
        {
            if (furniture_Obj == null)
            {
                // Loads the prefab once and caches it. The folder is the enum name up to its first
                // underscore, so a value named A_B loads A/A_B, and a name with no underscore uses
                // the whole name as the folder.
                furniture_Obj = Resources.Load<GameObject>(furnitureType.ToString().Split('_')[0] + "/" + furnitureType);
            }
            return furniture_Obj;
        }
    }

    private void Start()
    {
        if (siteType == FurnitureSiteType.none)
        {
            Debug.LogError("放置位置没配置");
        }
        startColor = GetComponent<Image>().color;
    }

    /// <summary>
    /// The press scale and start position are recorded before the lock check, so a locked slot
    /// still shrinks and OnMouseUpAsButton can still measure the tap distance.
    /// </summary>
    public virtual void OnMouseDown()
    {
        transform.DOScale(0.9f, 0.1f);
        startTouchPos = Input.mousePosition;
        // A lockType whose value is nonzero stops everything below: camera panning stays on and no
        // instance is created.
        if (lockType != 0)
        {
            return;
        }
        if (isHitUI)
        {
            return;
        }
        // Camera panning is off for the whole press. OnMouseUp turns it back on behind the same
        // lock and UI checks, so the two calls stay paired.
        MonoSingleton<MoveCam>.Instance.SetCanUse(false);
        if (!canDrag)
        {
            return;
        }
        CreateToyTCInstance();
    }

    protected virtual void CreateToyTCInstance()
    {
        // The instance is spawned at x = -500 and given this slot's type and site before
        // ToyTCOutBanShi activates it. It is held in toy_TC until it is released or collected.
        toy_TC = MonoSingleton<GameObjectPool>.Instance.CreateObject(Furniture_Obj, new Vector3(-500f, 0f, 0f)).GetComponent<Furniture>();
        toy_TC.siteType = siteType;
        toy_TC.furnitureType = furnitureType;
    }

    protected virtual void ToyTCOutBanShi(Vector3 mousePosW)
    {
        toy_TC.OnFurnitureOutBanshi();
        // The start point takes the pointer's world x and y but keeps the instance's own z, so the
        // drag does not change its depth; touchPos_W in ToyTCDrag works the same way.
        toy_TC.startTouchPos_W = new Vector3(mousePosW.x, mousePosW.y, toy_TC.transform.position.z);
        toy_TC.gameObject.SetActive(true);
        // Strip scrolling is off while the instance follows the pointer and is turned back on in
        // OnMouseUp.
        MonoSingleton<Banshi_Furniture>.Instance.SetScrollCanUse(false);
        toy_TC.MouseDown();
        // offset is set to zero after MouseDown has run, so the drag starts with no offset
        // whatever MouseDown did.
        toy_TC.offset = Vector3.zero;
    }

    protected virtual void ToyTCDrag(Vector3 mousePosW)
    {
        if (toy_TC)
        {
            toy_TC.touchPos = Input.mousePosition;
            toy_TC.touchPos_W = new Vector3(mousePosW.x, mousePosW.y, toy_TC.transform.position.z);
            toy_TC.DragMove();
            toy_TC.OnTouchDrag();
        }
    }

    protected virtual void ToyTCMouseUp()
    {
        if (toy_TC)
        {
            toy_TC.MouseUp();
        }
        // Counts the placed item; an item never dragged out was never counted.
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.AddStuffCount(1);
    }

    protected virtual void ToyTCCollect()
    {
        // Returns the instance to the pool and drops the reference, so the next press creates a
        // fresh one.
        MonoSingleton<GameObjectPool>.Instance.MyDestory(toy_TC.gameObject);
        toy_TC = null;
    }

    public virtual void OnMouseDrag()
    {
        touchPos = Input.mousePosition;
        if (lockType != 0)
        {
            return;
        }
        if (isHitUI)
        {
            return;
        }
        if (!canDrag)
        {
            return;
        }
        if (!isDragOut)
        {
            // Drag-out needs the pointer to move more than 100 pixels left of the press; vertical
            // and rightward movement never count. Press at x = 600 and drag to x = 490 gives 110,
            // so the instance comes out, while x = 520 gives 80 and nothing happens.
            if (startTouchPos.x - touchPos.x > 100f)
            {
                isDragOut = true;
                Vector3 mousePosW = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                ToyTCOutBanShi(mousePosW);
            }
        }
        else
        {
            // Once the instance is out, every drag frame converts the pointer to world space with
            // the main camera and forwards it.
            Vector3 mousePosW = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ToyTCDrag(mousePosW);
        }
    }

    public virtual void OnMouseUp()
    {
        // Full scale is restored before the lock check, matching the shrink OnMouseDown applies on
        // every press.
        transform.DOScale(1f, 0.2f);
        if (lockType != 0)
        {
            return;
        }
        if (isHitUI)
        {
            return;
        }
        MonoSingleton<MoveCam>.Instance.SetCanUse(true);
        // OnMouseDown made no instance to collect for an item that cannot be dragged.
        if (!canDrag)
        {
            return;
        }
        // isDragOut is cleared first so the next press starts a new gesture, and the instance then
        // finishes its own placement.
        if (isDragOut)
        {
            isDragOut = false;
            MonoSingleton<Banshi_Furniture>.Instance.SetScrollCanUse(true);
            ToyTCMouseUp();
        }
        else
        {
            // Without a drag-out, the unused instance goes back to the pool.
            ToyTCCollect();
        }
    }

    private void OnMouseUpAsButton()
    {
        // Only a tap counts: the pointer must move less than 50 pixels between the press and the
        // last drag position. (600,300) to (630,330) is about 42 and passes, while (600,300) to
        // (600,360) is 60 and is ignored.
        if (!(Vector2.Distance(startTouchPos, touchPos) < 50f))
        {
            return;
        }
        if (lockType == LockType_Furniture.byCoin)
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            // The price comes from lock_ByCoin_Dic, keyed by this slot's type. With enough coin
            // the confirm panel gets UnlockThis as its callback, so nothing is charged until the
            // player confirms.
            if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin >= MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic[furnitureType])
            {
                MonoSingleton<BuyFurniturePanel>.Instance.ShowConfimPanel(UnlockThis);
            }
            else
            {
                // A new shake starts only when none is running, so repeated taps do not stack
                // shakes on the lock overlay.
                if (lock_shakeTween == null || !lock_shakeTween.IsPlaying())
                {
                    lock_shakeTween = lock_Obj.transform.DOShakePosition(0.5f, new Vector3(20f, 20f), 13, 38f);
                }
                MonoSingleton<CoinNotEnoughPanel>.Instance.ShowConfimPanel();
            }
        }
        if (lockType == LockType_Furniture.byPay)
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, true);
        }
    }

    public void LockThis(LockType_Furniture lockType)
    {
        this.lockType = lockType;
        // Passing unlock only records the state: no overlay is built and the tint is left as it
        // is.
        if (lockType == LockType_Furniture.unlock)
        {
            return;
        }
        switch (lockType)
        {
            case LockType_Furniture.byCoin:
                // The coin lock comes from the pool and shows its price from lock_ByCoin_Dic in
                // its NeedCoin text child.
                lock_Obj = MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<Banshi_Furniture>.Instance.lock_ByCoin_Obj, base.transform.position);
                FindHelper.FindChild<Text>(lock_Obj.transform, "NeedCoin").text = MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic[furnitureType].ToString();
                break;
            case LockType_Furniture.byPay:
                // The pay lock starts as an empty object with a RectTransform; its Image is added
                // further down, after parenting and anchoring.
                lock_Obj = new GameObject("lock", typeof(RectTransform));
                break;
        }
        // Parenting with a zero local position and unit scale centres the overlay on the slot at
        // its own size.
        lock_Obj.transform.SetParent(base.transform);
        lock_Obj.transform.localPosition = Vector3.zero;
        lock_Obj.transform.localScale = Vector3.one;
        if (alighAtBottom)
        {
            // Both lock objects have a RectTransform: the coin lock's prefab, and the pay lock made
            // with one.
            RectTransform component = lock_Obj.GetComponent<RectTransform>();
            // Anchoring both corners at (0.5, 0) with zero offset pins the overlay to the bottom
            // centre of the slot instead.
            component.anchorMin = new Vector2(0.5f, 0f);
            component.anchorMax = new Vector2(0.5f, 0f);
            component.anchoredPosition = Vector2.zero;
        }
        // Locked slots are tinted mid grey; UnlockThis sets white back.
        GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        if (lockType == LockType_Furniture.byPay)
        {
            Image image = lock_Obj.AddComponent<Image>();
            image.sprite = MonoSingleton<Banshi_Furniture>.Instance.lock_ByPay_Spr;
            image.SetNativeSize();
        }
    }

    public void UnlockThis()
    {
        if (lockType == LockType_Furniture.byCoin)
        {
            // The price is read from the dictionary for the log and the charge before Remove
            // deletes the entry, so this order must hold. The save follows before the effects.
            MyFlurry.LogEvent("花费金币：" + MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic[furnitureType]);
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin -= MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic[furnitureType];
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic.Remove(furnitureType);
            MonoSingleton<SaveReadInfo>.Instance.CreateJson();
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<Banshi_Furniture>.Instance.unlockStar_Effect.name, MonoSingleton<Banshi_Furniture>.Instance.unlockStar_Effect, base.transform.position, Quaternion.identity, MonoSingleton<Banshi_Furniture>.Instance.transform);
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.unlockFurniture);
            MonoSingleton<Banshi_Furniture>.Instance.UpdateCoin(true);
        }
        else if (lockType == LockType_Furniture.byPay)
        {
            // The pay path also removes this type's entry from lock_ByCoin_Dic and saves, but
            // charges nothing.
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic.Remove(furnitureType);
            MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        }
        // Every path, whether coin, pay or neither, ends by marking the slot unlocked, destroying
        // the overlay and restoring the white tint.
        lockType = LockType_Furniture.unlock;
        Object.Destroy(lock_Obj);
        lock_Obj = null;
        GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so the collider gets
    /// fitted without manual setup.
    /// </summary>
    protected virtual void Reset()
    {
        FitBoxColl2D();
    }

    private void FitBoxColl2D()
    {
        BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();
        if (!boxCollider2D)
        {
            boxCollider2D = gameObject.AddComponent<BoxCollider2D>();
        }
        // sizeDelta equals the rect's size only when its anchors coincide, so the collider matches
        // the slot only for slots that are not stretched by anchors.
        boxCollider2D.size = GetComponent<RectTransform>().sizeDelta;
    }
}
