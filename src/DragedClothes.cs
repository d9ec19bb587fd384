/*
 * _StartDrag stores the clothes name, dresses this object's own SetClothes and enables moving, and
 * the drag then tracks a hand underneath. _MouseUp looks for another SetClothes whose forHitColl
 * overlaps this object. If one is found, that target's current clothes drop as a floor item, the
 * target is dressed, and a Character target gets a sound and a face change. Otherwise a floor item
 * carrying the clothes goes to the hand, the character or a vessel. In both cases this object is
 * moved to (0, 15, 0) and deactivated.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 表示大衣服换装后移动的对象
/// </summary>
public class DragedClothes : Goods
{
    private string clothesName;

    private GameObject floorClothes;

    private Collider clothesColl;

    private Transform target_Tf;

    protected override void Awake()
    {
        base.Awake();
        
        clothesColl = GetComponent<Collider>();
        // Loaded from Resources for each instance and used as the prefab for the floor items this
        // object spawns.
        floorClothes = Resources.Load<GameObject>("FloorClothes");
    }
    protected override void Start()
    {
        base.Start();
        
    }

    /// <summary>
    /// 开始现实拖拽
    /// </summary>
    /// <param name="clothesName"></param>
    public void _StartDrag(string clothesName)
    {
        this.clothesName = clothesName;
        GetComponent<SetClothes>().ChangeClothes(clothesName);
        canMove = true;
    }

    public override void OnTouchDrag()
    {
        hitSth._HitHand_OnDrag(clothesColl, out target_Tf);
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    public void _MouseUp()
    {
        print("MouseUp");
        // Because canMove is cleared right below, any call after the first release does nothing.
        if (!canMove) return;
        canMove = false;
        foreach (SetClothes item in FindObjectsOfType<SetClothes>())
        {
            // Skips any SetClothes on an object with the same name as this one, which includes
            // this object's own component.
            if (item.name==name)
            {
                continue;
            }
            if (GetComponent<Collider>().bounds.Intersects(item.forHitColl.bounds))
            {
                if (!string.IsNullOrEmpty(item.clothesName))
                {
                    GameObject ReInVessel = MonoSingleton<GameObjectPool>.Instance.CreateObject("floorClothes",floorClothes, item.transform.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
                    print(ReInVessel);
                    ReInVessel.GetComponent<UndressedClothes>().SetClothes(item.clothesName);
                    print(item.transform.position);
                    // The drop x moves one unit toward 0: x 3 becomes 2, x -3 becomes -2, and x 0
                    // becomes 1.
                    float dropX = ReInVessel.transform.position.x > 0 ? ReInVessel.transform.position.x - 1 : ReInVessel.transform.position.x + 1;
                    MonoSingleton<HitSth>.Instance.LastTfReInVessel(ReInVessel.transform,new Vector2(dropX,item.transform.position.y));
                }
                item.ChangeClothes(clothesName);
                if (item.GetComponent<Character>() != null)
                {
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.ChangeClothes);
                    var itemCharacter = item.GetComponent<Character>();
                    // A character whose face is CharacterFace.shuijiao keeps that face. Otherwise
                    // it shows xiao for one second and then moren.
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

        GameObject BackObj = MonoSingleton<GameObjectPool>.Instance.CreateObject("floorClothes",floorClothes, transform.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        print(target_Tf);
        if (target_Tf!=null)
        {
            hitSth._HitHand(target_Tf, BackObj, 1);
        }else
        if (!hitSth._HitTou(BackObj.GetComponent<Collider>(), out var moveY_Tween, out var moveX_Tween))
        {
            BackObj.GetComponent<Goods>().HitVessel();
        }
        BackObj.GetComponent<UndressedClothes>().SetClothes(clothesName);
        transform.position = new Vector3(0, 15, 0);
        gameObject.SetActive(false);
    }
}
