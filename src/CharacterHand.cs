/*
 * Acts as a one-item vessel on a character. Adding goods marks the hand as holding, and goods
 * named "huazhuang" also play a sound and spawn the food smoke at the sibling "Mouth" transform.
 * Removing goods clears the flag.
 */
using UnityEngine;

/// <summary>
/// 表示抱著的东西
/// </summary>
public class CharacterHand : Vessel
{
    public bool isHold;
    public bool canHold = true;

    public Collider coll;
    protected override void Start()
    {
        base.Start();
        onChildAdded.AddListener((Goods inGoods) =>
        {
            isHold = true;
            if (inGoods.name == "huazhuang")
            {
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.huaZhuang);
                MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food.name, MonoSingleton<MyGlobal>.Instance.Smoke_Food, transform.parent.Find("Mouth").position, Quaternion.identity);
            }
        });
        onChildRemoved.AddListener((Goods outGoods) =>
        {
            
            var vessel = transform.parent.GetComponentInParent<Vessel>();
            // The search for a vessel starts at the hand's parent. If that vessel is full (a
            // positive maxCount has been reached), its 2D colliders are recorded on the released
            // goods.
            if (vessel && vessel.maxCount>0 && vessel.itemCount>= vessel.maxCount)
            {
                outGoods.wasInVessels.AddRange(vessel.GetComponents<Collider2D>());
            }
            isHold = false;
        });
    }

    public override void InVessel(Transform tran, Vector3 dropPos)
    {

    }

    private void Reset()
    {
        Mytitle = _MyTitleEnum.characters_hand;
        maxCount = 1;
        onlyInclude = true;
    }
}
