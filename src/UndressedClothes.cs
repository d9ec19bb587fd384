/*
 * A floor item showing one clothes sprite. A press lifts it into the active scene, enlarged and
 * drawn in front, and dragging tracks a hand below it. On release, the first overlapping
 * SetClothes target swaps clothes with it: the target's old clothes drop as a new floor item, and
 * this item is moved away and hidden. Without a target, it goes to the hand, else the character,
 * else a vessel.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(DragMoveCam))]
public class UndressedClothes : Goods
{

    public string clothesName;
    private GameObject obj;

    private Collider clothesColl;

    private Transform target_Tf;

    protected override void Awake()
    {
        base.Awake();
        clothesColl = GetComponent<Collider>();
        // Recorded once, so that OnDisable can restore the scale and drag scaling can multiply
        // from it.
        startScale = transform.localScale;
    }
    protected override void Start()
    {
        base.Start();
        SetClothes(clothesName);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Restoring the scale and stopping tweens on disable means the item is not enabled again
        // at its enlarged drag size or mid-animation.
        this.transform.localScale = startScale;
        KillTweens();
    }

    internal override void MouseDown()
    {
        KillTweens();
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        transform.DOScale(startScale * MyConst.dragScale, 0.1f);
        ThisSortingOrder = MyConst.DragAddSorting;
    }
    public override void OnTouchDrag()
    {
        hitSth._HitHand_OnDrag(clothesColl,out target_Tf);
    }

    internal override void MouseUp()
    {
        ThisSortingOrder = 0;
        transform.DOScale(startScale, 0.1f);
        List<SetClothes> setClothes = new List<SetClothes>();
        setClothes.AddRange(FindObjectsOfType<SetClothes>());
        // Sorted ascending by z, so a target at z -1 is tried before one at z 2, and the first
        // overlap wins.
        setClothes.Sort((at, b) => { return at.transform.position.z > b.transform.position.z ? 1 : (at.transform.position.z != b.transform.position.z ? -1 : 0); });
        foreach (SetClothes item in setClothes)
        {
            // Skips a SetClothes whose object name equals the carried clothes name.
            if (item.name==clothesName)
            {
                continue;
            }
            if (GetComponent<Collider>().bounds.Intersects(item.forHitColl.bounds))
            {
                if (!string.IsNullOrEmpty(item.clothesName)) 
                {
                    GameObject ReInVessel = MonoSingleton<GameObjectPool>.Instance.CreateObject("floorClothes",MonoSingleton<MyGlobal>.Instance.floorClothes, item.transform.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
                    ReInVessel.GetComponent<UndressedClothes>().SetClothes(item.clothesName);
                    // The drop x moves one unit toward 0: 3 gives 2 and -3 gives -2.
                    float dropX = ReInVessel.transform.position.x > 0 ? ReInVessel.transform.position.x - 1 : ReInVessel.transform.position.x + 1;
                    var vessel = item.GetComponentInParent<Vessel>();
                    // If the target's enclosing vessel is full, its 2D collider is recorded on the
                    // dropped item.
                    if (vessel && vessel.maxCount > 0 && vessel.itemCount >= vessel.maxCount)
                    {
                        ReInVessel.GetComponent<Goods>().wasInVessels.Add(vessel.GetComponent<Collider2D>());
                    }
                    MonoSingleton<HitSth>.Instance.LastTfReInVessel(ReInVessel.transform, new Vector2(dropX, item.transform.position.y));
                }
                item.ChangeClothes(clothesName);
                if (item.GetComponent<Character>() != null)
                {
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.ChangeClothes);
                    var itemCharacter = item.GetComponent<Character>();
                    if (itemCharacter.GetNowFace() != CharacterFace.shuijiao)
                    {
                        itemCharacter.ChangeFaceAMinites(CharacterFace.xiao, 1f, () =>
                        {
                            itemCharacter.ChangeFace(CharacterFace.moren);
                        });
                    }
                    itemCharacter.clothesHitBody = false;
                }
                transform.position = new Vector3(0, 15, 0);
                gameObject.SetActive(false);
                return;
            }
        }
        // Returning here means a drop into a hand is not also passed to the character or a vessel.
        if (target_Tf!=null)
        {
            hitSth._HitHand(target_Tf, gameObject, 1);
            return;
        }

        if (!hitSth._HitTou(GetComponent<Collider>(),out var moveY_Tween, out var moveX_Tween))
        {
            HitVessel();
        }
    }

    public void SetClothes(string clothesName)
    {
        // The sprite key is the clothes name plus "_hold", and both dictionary levels must contain
        // their key or the lookup throws.
        GetComponentInChildren<SpriteRenderer>().sprite = MonoSingleton<MyGlobal>.Instance.allClothes_Spr[clothesName][clothesName + "_hold"];
        this.clothesName = clothesName;
    }
    public override void Reset()
    {
        base.Reset();
        canMove = true;
        GetComponent<DragMoveCam>().canMove = true;
        // Editor defaults: movable, camera dragging on, and the titles it may land on.
        hitTitles = new List<_MyTitleEnum>()
        {
            _MyTitleEnum.ground,_MyTitleEnum.groundVessel,_MyTitleEnum.rock,_MyTitleEnum.chair,_MyTitleEnum.shelf
        };
    }
}
