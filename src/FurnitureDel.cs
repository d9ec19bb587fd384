/*
 * Slides a delete-tool UI element in and out along its anchored X position, and hides it when the
 * furniture panel's close event fires, but only if no furniture is still being dragged.
 */
using DG.Tweening;
using UnityEngine;

public class FurnitureDel : MonoBehaviour
{

    public RectTransform delFurniture_ReTf;

    private Tweener moveXTween;

    private void Awake()
    {
        delFurniture_ReTf = GetComponent<RectTransform>();
    }
    private void Start()
    {
        FurnitureGlobal.Instance.onCloseFurnitureBanshiClick.AddListener(() =>
        {
            HideDelTool();
        });
    }

    public void ShowDelTool(float duration = 0.2f)
    {
        // Killing the previous tween first stops a show and a hide from fighting over the same
        // anchor.
        moveXTween?.Kill();
        moveXTween = delFurniture_ReTf.DOAnchorPosX(78, duration);
    }

    public void HideDelTool(float duration = 0.2f)
    {
        if (FurnitureGlobal.Instance.furnitureSceneGlobal.dragedFurnitures.Count == 0)
        {
            moveXTween?.Kill();
            moveXTween = delFurniture_ReTf.DOAnchorPosX(-78, duration);
        }
    }

    public void UpdateHint(float dis)
    {

    }








}
