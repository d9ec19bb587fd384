/*
 * Base class for objects the player drags with the mouse and that fall away when released.
 * OnMouseDown stores the cursor-to-object offset in world space, taken through the game camera. It
 * also raises the sorting order and calls StartDrag. OnMouseDrag moves the object in X and Y each
 * frame and then calls OnDrag_Hit. OnMouseUp disables the drag collider, restores the sorting
 * order and runs DropThis, which tweens the object down and then calls DropFinished. Subclasses
 * supply Init, which Start calls after the colliders are fetched, and they must turn the collider
 * back on themselves.
 */
using UnityEngine;
using DG.Tweening;


public abstract class DragStuff : MonoBehaviour
{
    public Vector3 mousePos_W;
    protected Vector3 startLocalPos;
    protected Collider2D hitColl;
    protected Collider dragColl;
    protected Vector2 offset;
    protected UnityEngine.Rendering.SortingGroup sortingGroup;
    protected int startSortingOrder;
    protected Tweener dropTween;
    protected bool canDrag = true;

    public int dragSortingOrder = 5;
    public bool canPlayDropDownSound;

    protected abstract void Init();
    protected abstract void StartDrag();
    protected abstract void OnDrag_Hit();
    protected abstract void DropFinished();

    protected virtual void Awake()
    {
        sortingGroup = GetComponent<UnityEngine.Rendering.SortingGroup>();
        startSortingOrder = sortingGroup.sortingOrder;
    }

    protected virtual void Start()
    {
        startLocalPos = transform.localPosition;
        if (transform.childCount > 0)
        {
            // Set only when there is a child, so subclasses that read hitColl need a Collider2D on
            // the first child.
            hitColl = transform.GetChild(0).GetComponent<Collider2D>();
        }
        dragColl = GetComponent<Collider>();

        Init();
    }

    public virtual void ForceDropDown()
    {
        SetCanDrag(false);
        OnMouseUp();
    }

    protected virtual void OnMouseDown()
    {
        if (!canDrag)
        {
            return;
        }

        transform.rotation = Quaternion.identity;
        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        // The offset keeps the grabbed point under the cursor; it is stored as a Vector2, so only
        // X and Y are used.
        offset = transform.position - mousePos_W;

        StartDrag();

        sortingGroup.sortingOrder = dragSortingOrder;
        canPlayDropDownSound = true;
    }

    protected virtual void OnMouseDrag()
    {
        if (!canDrag)
        {
            return;
        }

        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mousePos_W.x + offset.x, mousePos_W.y + offset.y, transform.position.z);

        OnDrag_Hit();
    }

    protected virtual void OnMouseUp()
    {
        dragColl.enabled = false;
        sortingGroup.sortingOrder = startSortingOrder;
        DropThis();
    }

    protected virtual void DropThis()
    {
        //播掉落音效
        if (canPlayDropDownSound)
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.cureToolDropDown);
            canPlayDropDownSound = false;
        }

        //动画掉下来
        dropTween.Kill();
        // The duration scales with height, so the fall speed stays about the same: from y = 2 the
        // tween to -10 lasts (2 + 10) * 0.05 = 0.6 s. Killing the old tween first stops repeated
        // drops from stacking.
        dropTween = transform.DOMoveY(-10f, (transform.position.y + 10f) * 0.05f).SetEase(Ease.InCubic).OnComplete(() =>
        {
            DropFinished();
        });
    }

    protected virtual void SetCanDrag(bool canDrag)
    {
        // The collider and the flag are switched together, so a disabled object can be neither
        // clicked nor moved.
        dragColl.enabled = canDrag;
        this.canDrag = canDrag;
    }
}
