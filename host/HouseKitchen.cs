using DG.Tweening;
using DG.Tweening.Core;
using StandIn;
using UnityEngine;
using static HousePart;

/// <summary>
/// Floor2's kitchen, x 1 to 13 (the room's right-hand view), on the wall above the toys that stand
/// on its floor: a counter with foods, two cups and a plate; a shelf with a kettle, a jug and a
/// feeding bottle; a tap over a basin, a toy box, a water machine, a cabinet with a drawer; in the
/// corner, a trash can under a paper roll.
/// </summary>
public static class HouseKitchen
{
    public static void Build(Transform room)
    {
        var table = Vessel<Vessel>("Counter", room, 5.35f, -1.95f, 5.5f, 0.7f, _MyTitleEnum.rock, (-2.65f, 0.35f), (2.65f, 0.35f)).transform;
        var foods = new[] { FoodEnum.butter, FoodEnum.chocolate, FoodEnum.milk, FoodEnum.egg };
        for (int i = 0; i < foods.Length; i++) Food<Food>(foods[i], table, -2.35f + 0.65f * i, 0.35f);
        Food<Food_F>(FoodEnum.tomato, table, 0.25f, 0.35f);
        Cup<Cup>("Cup", table, 0.9f, 0.35f, false);
        Cup<Cup_F>("Cup2", table, 1.55f, 0.35f, true);
        var plate = Vessel<Vessel_PRS>("Plate", table, 2.25f, 0.5f, 0.8f, 0.5f, _MyTitleEnum.food, (0, 0.2f));

        var trash = Vessel<Trash>("Trash", room, 1.6f, -3.3f, 1, 1.4f, _MyTitleEnum.trash, (0, 0.3f));
        B.Go("Gaizi", trash.transform).Sprite("trash_lid", 1.1f, 0.2f);

        var paper = B.Go("ToiletPaper", room, 1.6f, -1.4f).AddComponent<ToiletPaper>();
        paper.gameObject.Sprite("paper_roll", 0.5f, 0.5f);
        paper.endLocalPos = new Vector3(0, -0.5f, -0.1f);
        // Sheets start inactive, so each comes out on its holder (ToiletPaperItem looks for it as it wakes).
        paper.toCreate_Obj = Engine.BuildPrefab(() =>
        {
            var sheet = Goods<Toys_F>("PaperSheet", null, 0, 0, 0.4f, 0.5f);
            sheet.gameObject.AddComponent<ToiletPaperItem>();
            sheet.gameObject.SetActive(false);
            return sheet.gameObject;
        });
        var drawer = Thing("Cabinet", room, 11, -1.6f, 1.1f, 1).AddComponent<OpenCloseDrawer>();
        Engine.Send(drawer, "Reset");
        B.Go("Drawer", drawer.transform, 0, 0.2f, -0.05f).Sprite("drawer", 1, 0.4f);
        (drawer.closeStateLocalPos, drawer.openStateLocalPos) = (new Vector3(0, 0.2f, -0.05f), new Vector3(0, 0, -0.3f));

        var shelf = Vessel<Vessel>("Shelf", room, 5.5f, 1, 5, 0.4f, _MyTitleEnum.shelf, (-2.4f, 0.2f), (2.4f, 0.2f)).transform;
        Kettle(shelf);
        Jug(shelf);
        Bottle(shelf);
        Tap(room);
        var box = Thing("ToyBox", room, 10.8f, 2.6f, 1, 0.8f).AddComponent<OpenCloseBox>();
        B.Go("Opened", box.transform, 0, 0.5f).Sprite("toybox_open", 1, 0.3f);
        B.Go("Closed", box.transform, 0, 0.3f).Sprite("toybox_lid", 1, 0.2f);
        box.closeShlf_Sound = SoundType.closeChouTi;

        var machine = Vessel<Vessel_PRS>("WaterMechine", room, 12.2f, 0.6f, 1.2f, 1.4f, _MyTitleEnum.cup, (0, -0.3f));
        B.Go("water", machine.transform, 0, 0.3f).Sprite("machine_water", 0.8f, 0.4f);
        machine.gameObject.AddComponent<WaterMechine>().waterName = "water";
    }

    /// <summary>A cup of water (its drink the child "water"), full or empty.</summary>
    static void Cup<T>(string name, Transform parent, float x, float y, bool empty) where T : Cup
    {
        var cup = Goods<T>(name, parent, x, y, 0.5f, 0.7f);
        cup.gameObject.With<FoodTitle>().foodType = FoodEnum.water;
        cup.isEmpty = empty;
        B.Go("water", cup.transform, 0, 0.1f, -0.01f).Sprite("cup_water", 0.4f, 0.4f);
    }

    /// <summary>The kettle: held, its spout (WaterColl) fills an empty cup under it; it tips and drips.</summary>
    static void Kettle(Transform shelf)
    {
        var kettle = Goods<Toys>("Kettle", shelf, -1.7f, 0.6f, 1, 0.8f);
        B.Go("WaterColl", kettle.transform, 0.7f, -0.6f).Box(0.3f, 0.3f);
        B.Go("Waterdrops", kettle.transform, 0.7f, -0.3f, active: false).Sprite("waterdrops", 0.2f, 0.4f);
        var tip = B.Go("Spout", kettle.transform, 0.5f, 0.1f).AddComponent<DOTweenAnimation>();
        (tip.animationType, tip.endValueV3, tip.duration, tip.autoPlay, tip.autoKill) = (DOTweenAnimationType.LocalRotate, new Vector3(0, 0, -30), 0.3f, false, false);
        kettle.gameObject.AddComponent<Kettle>();
    }

    /// <summary>The jug: held, it tips (Topple) and pours its stream on the water under its spout.</summary>
    static void Jug(Transform shelf)
    {
        var jug = Goods<Toys>("Jug", shelf, -0.2f, 0.6f, 0.6f, 0.8f);
        var pour = B.Go("Pour", jug.transform, 0.3f, 0.3f);
        B.Go("Stream", pour.transform, 0.2f, -0.5f).AddComponent<ParticleSystem>();
        B.Go("HitColl", jug.transform, 0.6f, -0.4f).Box(0.3f, 0.3f);
        jug.gameObject.AddComponent<Topple>();
    }

    /// <summary>The feeding bottle: held, it tips (Topple_Goods) towards a mouth under its teat.</summary>
    static void Bottle(Transform shelf)
    {
        var bottle = Goods<Toys>("Bottle", shelf, 1.1f, 0.6f, 0.4f, 0.8f);
        B.Go("HitColl", bottle.transform, -0.3f, 0.4f).Box(0.3f, 0.3f, 20);
        var tip = bottle.gameObject.AddComponent<Topple_Goods>();
        (tip.rotate_Tf, tip.detectionTimer) = (B.Go("Teat", bottle.transform, 0, 0.4f).transform, 0.5f);
        tip.hitEnum.Add(_MyTitleEnum.character_Mouth);
    }

    /// <summary>The tap: a tap turns the water on (the stream, child 0, then the basin fills, child 1) or off.</summary>
    static void Tap(Transform room)
    {
        var tap = Thing("Tap", room, 9.2f, 1.8f, 0.6f, 0.6f);
        B.Go("Water", tap.transform, 0, -0.7f).Sprite("tap_water", 0.2f, 1);
        B.Go("Pool", tap.transform, 0, -1.3f).Sprite("basin_water", 1, 0.3f);
        tap.AddComponent<MyCollButton>();
        Engine.Send(tap.AddComponent<WaterPool>(), "Reset");
    }
}
