using StandIn;
using UnityEngine;
using static HousePart;

/// <summary>
/// Floor3's bedroom, wardrobe and bathroom, x 2 to 13 (the room's right-hand view): a toilet, a bed
/// where mao sleeps when the room is first shown, a chair, two clothes racks (one dressed), a bath
/// with its shower; on the wall a cupboard, a hat on its shelf, two hangers (one with a dress), a
/// basket that hands out balls, a swing, a bell and a sticker.
/// </summary>
public static class HouseBedroom
{
    public static void Build(Transform room)
    {
        var bed = Vessel<Bed_Vessel>("Bed", room, 4.8f, -3.4f, 3, 1, _MyTitleEnum.justCharacter, (0, 0.6f));
        bed.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, 90);
        bed.gameObject.Box(3, 1);
        bed.gameObject.AddComponent<MyCollButton>();
        B.Go("Z_Particle", bed.transform, 0.8f, 1.5f, active: false).Sprite("zzz", 0.5f, 0.5f);
        bed.quilt = B.Go("Quilt", bed.transform, 0.3f, 0.2f, -0.1f).transform;
        bed.quilt.gameObject.Sprite("quilt", 2, 0.6f);
        bed.openScale = new Vector3(1, 0.3f, 1);
        // mao's place when the room is first shown: asleep in the bed (which it fills).
        var point = B.Go("MaoPoint", bed.transform, 0, 0.6f).AddComponent<CharacterPoint_Default>().GetComponent<CharacterPoint>();
        (point.characterName, point.parentVessel, point.face, point.bodyVessel_Coll) = ("mao", bed, CharacterFace.shuijiao, false);
        point.body_Rotate = Quaternion.Euler(0, 0, 90);
        bed.itemCount = 1;
        Vessel<Chair>("Chair", room, 7.1f, -3.4f, 1, 1.2f, _MyTitleEnum.chair, (0, 0.6f));

        // The toilet's lid opens and closes (a tap) while nobody sits on the seat.
        var toilet = Thing("Toilet", room, 2.5f, -2.9f, 1.2f, 2.2f);
        B.Go("Opened", toilet.transform, 0, 1.2f).Sprite("toilet_lid_open", 1.2f, 0.4f);
        B.Go("Closed", toilet.transform, 0, 0).Sprite("toilet_lid", 1.2f, 0.3f);
        toilet.AddComponent<OpenCloseShelf>();
        var seat = Vessel<Vessel>("Seat", toilet.transform, 0, -0.2f, 1.2f, 0.8f, _MyTitleEnum.chair, (0, 0.5f));
        (seat.maxCount, seat.onlyInclude) = (1, true);
        seat.gameObject.AddComponent<ToiletChair>();

        Rack("Rack", room, 9.6f, "coat");
        Rack("Rack2", room, 10.9f, "");
        var tub = Thing("BathTub", room, 12.3f, -3.4f, 1.6f, 1).AddComponent<BathTub>();
        tub.pentou = Thing("Shower", tub.transform, 0.2f, 2.2f, 0.5f, 0.5f).AddComponent<MyCollButton>();
        B.Go("Waterdrops", tub.transform, 0.2f, 1.2f, active: false).Sprite("shower_water", 0.6f, 1.5f);
        var basket = Thing("BallBasket", room, 10.6f, 0.6f, 0.8f, 0.8f).AddComponent<DragToCreateSth>();
        basket.toCreate_Obj = Engine.BuildPrefab(() =>
        {
            var ball = Goods<Toys>("Ball", null, 0, 0, 0.5f, 0.5f);
            ball.canRebuild = false;
            return ball.gameObject;
        });

        Cupboard(room);
        var hatShelf = Vessel<Vessel>("HatShelf", room, 6.8f, 1.3f, 1.2f, 0.3f, _MyTitleEnum.shelf, (-0.5f, 0.15f), (0.5f, 0.15f));
        Hat(hatShelf.transform);
        Hanger("Hanger", room, 8.3f, "dress");
        Hanger("Hanger2", room, 9.3f, "");
        Vessel<Vessel_Rope>("Swing", room, 12, 1.4f, 1, 2.4f, _MyTitleEnum.justCharacter, (0, 1), (0, -0.6f));
        var bell = B.Go("Bell", room, 11.2f, 2.9f).AddComponent<SpriteButton>();
        bell.gameObject.Sprite("bell", 0.5f, 0.5f, 5);
        bell.MyOnClick.Wire(MainScene.UICanvas.Find("BanShi").GetComponent<BanShi>(), "OpenBanshi");
        B.Go("Sticker", room, 6.5f, 3).AddComponent<Util.SpriteDrag>().gameObject.Sprite("sticker", 0.5f, 0.5f);
    }

    /// <summary>A cupboard: a tap opens it (Opened: its shelf and the teddy in it can be reached) or closes it.</summary>
    static void Cupboard(Transform room)
    {
        var cupboard = Thing("Cupboard", room, 4.5f, 1.8f, 1.6f, 1.4f, 0.1f);
        B.Go("Closed", cupboard.transform, 0, 0, -0.05f).Sprite("cupboard_door", 1.6f, 1.4f);
        var opened = B.Go("Opened", cupboard.transform);
        opened.Sprite("cupboard_inside", 1.6f, 1.4f);
        var shelf = Vessel<Vessel>("CupboardShelf", opened.transform, 0, -0.3f, 1.4f, 0.6f, _MyTitleEnum.shelf, (-0.6f, 0), (0.6f, 0));
        Goods<Toys>("Teddy", shelf.transform, 0, 0.3f, 0.5f, 0.6f);
        cupboard.AddComponent<OpenCloseShelf_Coll>();
    }

    /// <summary>The hat (TouShi): its own look held, the "Head" look worn, a collider for each.</summary>
    static void Hat(Transform shelf)
    {
        var hat = Thing("Hat", shelf, 0, 0.45f, 0.6f, 0.4f);
        hat.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.3f, 0.2f);
        B.Go("Head", hat.transform).Sprite("hat_worn", 0.8f, 0.4f, 1).enabled = false;
        Engine.Send(hat.AddComponent<TouShi>(), "Reset");
    }

    /// <summary>A wardrobe hanger (its clothes' "_jia" sprite), empty when clothes is "".</summary>
    static void Hanger(string name, Transform room, float x, string clothes)
    {
        var go = B.Go(name, room, x, 2.4f);
        go.AddComponent<SpriteRenderer>().sprite = clothes == "" ? null : Resources.Load<Sprite>("yifu/" + clothes + "_jia");
        go.Box(0.8f, 1.2f);
        go.AddComponent<SetClothes>().clothesName = clothes;
        Engine.Send(go.AddComponent<WardrobeClothes>(), "Reset");
    }

    /// <summary>A clothes rack holding a whole outfit as a figure (its pieces set as the outfit's saved positions say), empty when clothes is "".</summary>
    static void Rack(string name, Transform room, float x, string clothes)
    {
        var go = Figure(name, room, x, -3);
        go.AddComponent<YijiaClothes>();
        go.AddComponent<WardrobeClothes_CharacterLike>();
        go.GetComponent<SetClothes>().clothesName = clothes;
    }
}
