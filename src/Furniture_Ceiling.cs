/*
 * Handles dragging a ceiling-mounted furniture piece. Pressing it takes it out of the scene's
 * placed list and outlines it yellow. Each drag frame then either pulls it toward the delete tool
 * or moves it inside a vertical band set by its UpPoint and DownPoint children. HitVessel adds it
 * back to the ceiling list with a white outline. MouseDown must run before DragMove, because it
 * sets the grip offset.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Furniture_Ceiling : Furniture
{
    public Transform upPoint;
    public Transform downPoint;

    protected override void Start()
    {
        base.Start();

        // These lookups run after base.Start and replace any points assigned in the inspector.
        // DragMove reads their local y, so both children must exist.
        upPoint = FindHelper.FindChild(transform, "UpPoint");
        downPoint = FindHelper.FindChild(transform, "DownPoint");
    }

    public override void MouseDown()
    {
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.dragedFurnitures.Add(this);
        MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.ShowDelTool(0.2f);

        border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.yellow];
        MonoSingleton<FloatFurniture>.Instance.RemoveFloatFurniture(this);
        // Until HitVessel adds it back, code that walks the placed list keyed by siteType no
        // longer sees this piece.
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[siteType].Remove(this);

        move_Tween.Kill(false);

        canMove = true;
        // The offset keeps the point first touched under the finger rather than jumping the pivot
        // to it.
        offset = transform.position - startTouchPos_W;

        dragMoveCam.canMove = true;
    }


    public override void OnFurnitureOutBanshi()
    {
        transform.SetParent(MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.ceiling_Par);
    }

    public override void DragMove()
    {
        if (Vector2.Distance(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, touchPos_W) < 3f)
        {
            if (!isReadyDel)
            {
                // Reparenting and the drag sorting order happen only on entering the 3-unit zone,
                // not on every frame spent inside it.
                transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
                ThisSortingOrder = MyConst.DragAddSorting;
            }
            move_Tween.Kill(false);
            // Each frame in the zone restarts a 0.2 s tween toward the tool and blocks camera
            // dragging.
            move_Tween = transform.DOMove(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, 0.2f);
            dragMoveCam.canMove = false;
            isReadyDel = true;
        }
        else
        {
            if (isReadyDel)
            {
                // Leaving the zone undoes the reparenting before normal movement resumes.
                transform.SetParent(MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.ceiling_Par);
                dragMoveCam.canMove = true;
                isReadyDel = false;
                move_Tween.Kill(false);
            }

            Vector3 pos = touchPos_W + offset;
            // Y is clamped to [5.4 - upPoint.y, 5.4 - downPoint.y]. With local y values of 0.5 and
            // -1 the band is [4.9, 6.4], so a touch y of 7 becomes 6.4. Z uses the unclamped y: 7
            // * 0.1 = 0.7, limited to [-1, 1].
            transform.position = new Vector3(pos.x, Mathf.Clamp(pos.y, 5.4f - upPoint.localPosition.y, 5.4f - downPoint.localPosition.y), Mathf.Clamp(pos.y * 0.1f, -1, 1));
            // Lower pieces draw on top. For example, local y 2.35 gives 1000 - 235 = 765.
            ThisSortingOrder = 1000 + (int)(transform.localPosition.y * (-100));
            dragMoveCam?.MouseDrag();
        }
    }

    public override void HitVessel()
    {
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.Ceiling].Add(this);
        border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.white];
    }
}
