/*
 * Drags plasters from the Ci_TieBanshi board onto attach points listed in CiGlobal.tiePoint.
 * Picking one from the board spawns a pooled replacement in its place and restores it to scale 1.
 * During the drag it snaps onto a point when the pointer is within 1 unit and comes away when the
 * pointer moves more than 1 unit from it. Releasing it on a point attaches it there and uses up
 * that point. Once no points remain, the board hides, a voice line plays, and the game advances to
 * the reward step when the voice ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

public class Ci_Tie : DragStuff
{
    /// <summary>
    /// scaleTween restores full size on pickup; rotateTween turns the plaster to the snapped
    /// point's rotation.
    /// </summary>
    private Tweener scaleTween,rotateTween;//大小变小的动画，等拿取时恢复原状
    private Vector3 startScale;
    private Transform startPar;
    /// <summary>
    /// Point the plaster is snapped to; null while it follows the pointer.
    /// </summary>
    private Transform hitTiePoint; //碰撞点
    private Tweener moveTween;

    protected override void Init()
    {
        startScale = transform.localScale;
        startPar = transform.parent;
        sortingGroup = GetComponent<SortingGroup>();
    }

    protected override void StartDrag()
    {
        //Ci_Banshi 才能拿取 Ci_Tie
        if (transform.parent.GetComponent<Ci_TieBanshi>())
        {
            // A copy is pooled at the same position and parent, so the board keeps a plaster to
            // take next.
            MonoSingleton<GameObjectPool>.Instance.CreateObject(gameObject, transform.position, transform.parent);
            scaleTween.Kill();
            transform.SetParent(CiGlobal.Instance.transform);
            sortingGroup.sortingOrder = 6;
            scaleTween = transform.DOScale(1, 0.2f);
        }
    }
    
    protected override void DropThis()
    {
        if (hitTiePoint)
        {
            AudioManager.Instance.PlaySound(SoundType.chuangketie);
            transform.SetParent(hitTiePoint);
            transform.localRotation = Quaternion.identity;
            // Removing the point stops other plasters from snapping there, and the list's count
            // tracks the points left.
            CiGlobal.Instance.tiePoint.Remove(hitTiePoint);
            if (CiGlobal.Instance.tiePoint.Count <= 0)
            {
                CiGlobal.Instance.tieBanshi.HideBanshi();
                AudioSourceItem sourceItem;
                if (DontDestory.Iszh)
                {
                    // Integer Random.Range excludes its maximum, so the suffix is 1 or 2.
                    sourceItem = AudioManager.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "handCi_z" + Random.Range(1,3)));
                }
                else
                {
                    sourceItem = AudioManager.Instance.PlaySound(SoundType.handCi_e);
                }
                // Advancing waits until the voice clip reports completion.
                sourceItem.OnComplete.AddListener((() =>
                {
                    ClinicGameGlobal.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
                }));
            }
        }
        else
        {
            base.DropThis();
        }
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);

        // The released plaster is hidden and reset under its start parent; the pooled replacement
        // stays on the board.
        gameObject.SetActive(false);
        scaleTween.Kill();
        transform.SetParent(startPar);
        transform.localScale = startScale;
        transform.localPosition = startLocalPos;
    }

    protected override void OnMouseDrag()
    {
        if (!canDrag)
            return;
        mousePos_W = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        //没放入钉子点，鼠标拖拽
        if (!hitTiePoint ||
            hitTiePoint && Vector2.Distance(mousePos_W, hitTiePoint.position) > 1)
        {
            if (hitTiePoint)
            {
                moveTween.Kill();
                rotateTween.Kill();
                transform.localRotation = Quaternion.identity;
            }
            hitTiePoint = null;
            transform.position = new Vector3(mousePos_W.x + offset.x, mousePos_W.y + offset.y,transform.position.z);
        }

        //检查是否碰到钉子点
        for (int i = 0; i < CiGlobal.Instance.tiePoint.Count; i++)
        {
            //放入钉子点
            if (Vector2.Distance(mousePos_W, CiGlobal.Instance.tiePoint[i].position) < 1 && !hitTiePoint)
            {
                hitTiePoint = CiGlobal.Instance.tiePoint[i];
                moveTween.Kill();
                moveTween = transform.DOMove(CiGlobal.Instance.tiePoint[i].position, 0.2f);
                rotateTween.Kill();
                rotateTween = transform.DORotate(CiGlobal.Instance.tiePoint[i].eulerAngles, 0.2f);
                break;
            }
        }

        OnDrag_Hit();
    }

    protected override void OnDrag_Hit()
    {
    }
}
