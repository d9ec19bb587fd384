/*
 * Makes a vessel act as a bed. A character placed in it gets the shuijiao face, shows the Z
 * particle and has its body vessel disabled, and leaving reverses all three. When a quilt is
 * assigned, MyCollButton clicks toggle its scale between openScale and one. HowDoInVessel tweens
 * dropped goods into the bed's slot and passes them to HitSth for sorting.
 */
using DG.Tweening;
using UnityEngine;

public class Bed_Vessel : Vessel, ICharaBackBan_LoadScene_Vessel
{
    public Vector3 openScale = Vector3.one;
    public Transform quilt = null;

    bool isOpened = false;
    MyCollButton myCollButton = null;
    GameObject z_Particle = null;
    protected override void Start()
    {
        base.Start();
        // The particle child is optional, so the listeners below use ?. and skip it when it is
        // absent.
        z_Particle = FindHelper.FindChild(this.transform, "Z_Particle")?.gameObject;
        GetComponent<Vessel>().onChildAdded.AddListener((inGoods) =>
        {
            z_Particle?.SetActive(true);
            Character character = inGoods.GetComponent<Character>();
            character.ChangeFace(CharacterFace.shuijiao);
            character.SetBodyVesselCanUse(false);
        });

        GetComponent<Vessel>().onChildRemoved.AddListener((outGoods) =>
        {
            z_Particle?.SetActive(false);
            Character character = outGoods.GetComponent<Character>();
            character.ChangeFace(CharacterFace.moren);
            character.SetBodyVesselCanUse(true);

        });

        if (quilt)
        {
            myCollButton = GetComponent<MyCollButton>();
            // When quilt is not set, no click listener is added and the quilt cannot toggle.
            myCollButton.OnMouseClick.AddListener(() =>
            {
                isOpened = !isOpened;
                // Clicks stay blocked until the 0.5 s scale tween completes, so a second click
                // cannot start a tween that competes with the first.
                myCollButton.canClick = false;
                if (isOpened)
                {
                    quilt.DOScale(openScale, .5f).OnComplete(() =>
                    {
                        myCollButton.canClick = true;
                    });
                }
                else
                {
                    quilt.DOScale(Vector3.one, .5f).OnComplete(() =>
                    {
                        myCollButton.canClick = true;
                    });
                }
            });
        }


    }

    public override void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
        Goods goods = tran.GetComponent<Goods>();
        // The old move tween is killed before a new one is assigned. With any pointCount other
        // than 0 or 1, the goods stop where they are and are not sorted.
        goods.move_Tween.Kill();

        switch (pointCount)
        {
            // With no slot points, the goods go to the vessel's local origin and take the vessel's
            // own rotation.
            case 0:


                goods.move_Tween = tran.DOLocalMove(Vector3.zero, 0.3f);
                goods.rotateTween = tran.DOLocalRotate(this.transform.localEulerAngles, 0.3f);
                MonoSingleton<HitSth>.Instance.SortingGoods(this, this.transform.position, goods);
                break;
            case 1:
                // With one slot point, its first child gives the target position and rotation, and
                // its world position is the sorting reference.
                var point = this.transform.GetChild(0);


                goods.move_Tween = tran.DOLocalMove(point.localPosition, 0.3f);
                goods.rotateTween = tran.DOLocalRotate(point.localEulerAngles, 0.3f);

                MonoSingleton<HitSth>.Instance.SortingGoods(this, point.position, goods);
                break;

        }




    }


    /// <summary>
    /// A sleeper put back in the panel wakes up as when it leaves the bed.
    /// </summary>
    public void ResetChara(Character chara) => onChildRemoved.Invoke(chara);

    /// <summary>
    /// Unity calls this when the component is reset in the editor, to give the bed a single
    /// character slot.
    /// </summary>
    private void Reset()
    {
        Mytitle = _MyTitleEnum.justCharacter;
        maxCount = 1;
        pointCount = 1;
    }
}
