using StandIn;
using UnityEngine;

/// <summary>
/// The house (issue "House"): characters, clothes, food and drink, things and their containers, in
/// the right-hand half of each house room (a finger pans there). Floor2 is the kitchen
/// (HouseKitchen.cs), Floor3 the bedroom, the wardrobe and the bathroom (HouseBedroom.cs), with a
/// door back down at its right end. The side panel's characters get what the house's code looks
/// up: a mouth, a slot per clothes piece (BodyEnum), hands that hold; a second one, mao, has its
/// place in Floor3's bed. Dropped things fall to each room's GroundLine (its top at y -4), in front
/// of the floor and walls (z 9).
/// </summary>
public static class HousePart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
        Register();
        var range = MainScene.UICanvas.Find("BanShi/Ban/RenWu/ScrollRange");
        Dress(range.Find("tuzi"), FoodEnum.tomato);
        var mao = RoomsPart.Character(range, "mao");
        ((RectTransform)mao.transform).anchoredPosition = new Vector2(-2, 0);
        Dress(mao.transform);
        // mao's eye blinks (EyeBlink) beside its DragonBones face.
        var blink = B.Go("Eye", mao.transform.Find("Head"), 0.2f, 0.1f, -0.01f).AddComponent<EyeBlink>();
        blink.eye_SR = blink.gameObject.Sprite("mao_eye", 0.2f, 0.2f, 1);
        blink.closeEye_Spr = B.Blank("mao_eye_closed", 0.2f, 0.05f);
        foreach (var room in new[] { floor2, floor3 })
            B.Go("GroundLine", room.transform, 0, -4.6f, 9).Box2D(29.8f, 1.2f);
        HouseKitchen.Build(floor2.transform);
        HouseBedroom.Build(floor3.transform);

        // A door at Floor3's right end a character is dragged through, down to Floor2, where it comes out by the door up.
        var door = B.Go("DragDoor_Floor2", floor3.transform, 14, 1, 1);
        door.Sprite("DragDoor_Floor2", 1.6f, 3);
        door.Box2D(1.6f, 3);
        door.AddComponent<DoorType>().nextSceneNameType = SceneNameType.Floor2;
        Engine.Send(door.AddComponent<DragInDoor>(), "Reset");
        B.Go("ThroughDoorPoint", floor2.transform, -4, -1).AddComponent<CharacterThroughDoorPoint>().lastSceneName.Add(SceneNameType.Floor3);
    }

    /// <summary>A panel character as the house needs it: a mouth (what it refuses), the clothes slots, hands that hold one thing, one hat, a body that a bed covers.</summary>
    internal static void Dress(Transform chara, params FoodEnum[] cantEat)
    {
        Clothe(chara);
        var mouth = B.Go("Mouth", chara, 0, 0.35f);
        mouth.Box(0.4f, 0.25f);
        mouth.AddComponent<MyTitle>().Mytitle = _MyTitleEnum.character_Mouth;
        mouth.AddComponent<CantEatTitle>().CantEat.AddRange(cantEat);
        mouth.AddComponent<Mouth>();
    }

    /// <summary>A panel character's clothes slots, hands that hold one thing, one hat, a body that a bed covers.</summary>
    internal static void Clothe(Transform chara)
    {
        foreach (var hand in chara.GetComponentsInChildren<CharacterHand>()) Engine.Send(hand, "Reset");
        chara.Find("Head").GetComponent<MyTitle>().maxCount = 1;
        chara.Find("Body").gameObject.AddComponent<MyTitle>().Mytitle = _MyTitleEnum.characters_body;
        foreach (var (slot, part) in new[] { ("CLArm", "LArm"), ("CRArm", "RArm"), ("CLLeg", "LLeg"), ("CRLeg", "RLeg"), ("Cape", "Body") })
            B.Go(slot, chara.Find(part)).AddComponent<SpriteRenderer>();
    }

    /// <summary>The prefabs the house loads by path: clothes on the floor and dragged off a rack, a character's saved place, the foods recipes make, the change of clothes' sparkle.</summary>
    static void Register()
    {
        Prefabs.Add("FloorClothes", () =>
        {
            var go = Thing("FloorClothes", null, 0, 0, 1, 1);
            Engine.Send(go.AddComponent<UndressedClothes_F>(), "Reset");
            return go;
        });
        Prefabs.Add("DragedClothes", () =>
        {
            var go = Figure("DragedClothes", null, 0, 0);
            go.AddComponent<DragMoveCam>();
            Engine.Send(go.AddComponent<DragedClothes>(), "Reset");
            go.AddComponent<WardrobeClothes_CharacterLike>();
            return go;
        });
        Prefabs.Add("CharacterPoint", () => B.Go("CharacterPoint").AddComponent<CharacterPoint>().gameObject);
        foreach (var effect in new[] { "ChangeClothes", "Smoke_Chara" }) Assets.Register("Effect/" + effect, ClinicPart.EffectPrefab(effect));
        foreach (var food in MainScene.Global.compoundTarget.Values)
            Prefabs.Add("Food/" + food, () =>
            {
                var f = Food<Food>(food, null, 0, 0);
                f.canRebuild = false;
                return f.gameObject;
            });
    }

    /// <summary>A thing in a room: a blank sprite and, to be touched, a collider of its size.</summary>
    internal static GameObject Thing(string name, Transform parent, float x, float y, float w, float h, float z = 0)
    {
        var go = B.Go(name, parent, x, y, z);
        go.Sprite(name, w, h);
        go.Box(w, h);
        return go;
    }

    /// <summary>A thing that is picked up and dropped, with the editor's defaults (Reset).</summary>
    internal static T Goods<T>(string name, Transform parent, float x, float y, float w, float h) where T : Goods
    {
        var go = Thing(name, parent, x, y, w, h);
        var goods = go.AddComponent<T>();
        Engine.Send(goods, "Reset");
        return goods;
    }

    internal static T Food<T>(FoodEnum food, Transform parent, float x, float y) where T : Food
    {
        var go = B.Go(food.ToString(), parent, x, y);
        go.Sprite(food.ToString(), 0.6f, 0.6f);
        go.Box(0.6f, 0.6f);
        go.AddComponent<FoodTitle>().foodType = food;
        var f = go.AddComponent<T>();
        Engine.Send(f, "Reset");
        return f;
    }

    /// <summary>
    /// A surface or container: the 2D box a dropped thing's downward ray meets, the title it takes,
    /// and its points (its first children: the drop line or the place things go).
    /// </summary>
    internal static T Vessel<T>(string name, Transform parent, float x, float y, float w, float h, _MyTitleEnum title, params (float x, float y)[] points) where T : Vessel
    {
        var go = B.Go(name, parent, x, y);
        go.Sprite(name, w, h);
        go.Box2D(w, h);
        for (int i = 0; i < points.Length; i++) B.Go("P" + i, go.transform, points[i].x, points[i].y);
        var v = go.AddComponent<T>();
        if (Engine.HasMethod(v, "Reset", 0)) Engine.Send(v, "Reset");
        (v.Mytitle, v.pointCount) = (title, points.Length);
        return v;
    }

    /// <summary>A clothes figure: a slot per piece (BodyEnum), and a collider clothes are dropped on.</summary>
    internal static GameObject Figure(string name, Transform parent, float x, float y)
    {
        var go = B.Go(name, parent, x, y);
        go.Box(1, 2);
        foreach (var slot in System.Enum.GetNames(typeof(BodyEnum))) B.Go(slot, go.transform).AddComponent<SpriteRenderer>();
        return go;
    }
}
