/*
 * Builds what moves play between rooms: the map's sign into the house, three kinds of door each
 * way between Floor2 and Floor3, room pieces shared by both floors, the character side panel and
 * the big map of other games. Build fills the camera, the map and each floor, then BanShi and
 * BigMap add their own objects to the UI canvas and to a new root. Door and DoorLeaves are the
 * shared door helpers. Character is internal because the house reuses it for mao, and its child
 * names (Head, Body, LArm, RArm, LLeg, RLeg) are the ones HousePart.Clothe finds.
 */
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>Rooms: doors in and out, panning, the character side panel, the big map, screen fitting (issue "Rooms").</summary>
public static class RoomsPart
{
    public static void Build(GameObject outClinic, GameObject clinicGame, GameObject floor2, GameObject floor3)
    {
        var cam = MainScene.Camera.transform;
        var dark = cam.Find("CamCanvas/DarkMask").gameObject;
        var darkImg = dark.GetComponent<Image>();
        // A clear colour and no raycast target leave the active mask neither tinting the view nor
        // catching touches.
        darkImg.color = Color.clear;
        darkImg.raycastTarget = false;
        dark.AddComponent<MyGlobalLight>();
        dark.SetActive(true);
        cam.gameObject.AddComponent<NotchScreen>();
        cam.gameObject.AddComponent<NotchScreen_Cam>();
        // One sky, a child of the camera at z 19 and inactive, shared by both floors' SceneWeather
        // below; 2 * HalfWidth makes it exactly as wide as the screen.
        var sky = B.Go("Sky", cam, 0, 0, 19, active: false);
        sky.Sprite("sky", 2 * MainScene.HalfWidth, 10);

        // The map's sign into the house, and screen fitting on the map, a room one screen wide.
        var sign = B.Go("HouseSign", outClinic.transform, 6, -3.5f);
        sign.Sprite("house_sign", 2, 1.5f);
        sign.Box(2, 1.5f);
        sign.AddComponent<Main_LoadScene>().targetSceneName = SceneNameType.Floor2;
        outClinic.AddComponent<FitLeftRightPoint>();

        // Floor2: three doors up to Floor3 (plain, DragonBones, and one a character is dragged through).
        var door = Door<Main_OpenDoor>(floor2, "Door_Floor3", -12, SceneNameType.Floor3);
        door.openDoor_Sound = SoundType.openDoor;
        (door.openDoor, door.closeDoor) = DoorLeaves(door.gameObject);
        var doorDB = Door<Main_OpenDoor_DB>(floor2, "DoorDB_Floor3", -8, SceneNameType.Floor3);
        doorDB.openDoorName = "open";
        B.Go("DoorDB_Anim", doorDB.transform).Armature("close");
        // box is false here because this door gets a 2D collider instead of the 3D box; Reset is
        // sent only once that collider and the DoorType exist.
        var dragDoor = Door<DragInDoor>(floor2, "DragDoor_Floor3", -4, SceneNameType.Floor3, box: false);
        dragDoor.gameObject.Box2D(2, 4);
        Engine.Send(dragDoor, "Reset");

        var hills = B.Go("FarHills", floor2.transform, 0, 2, 8);
        hills.Sprite("far_hills", 30, 4);
        hills.AddComponent<MoveBg>();
        var yiLong = B.Go("YiLong", floor2.transform, 10, 0, 2).AddComponent<Main_YiLong>();
        yiLong.UAC = B.Go("Dragon", yiLong.transform).Armature();
        var lamp = B.Go("Lamp", floor2.transform, -1, 3, 2);
        lamp.Sprite("lamp", 1, 1);
        lamp.Box(1, 1);
        B.Go("Light", lamp.transform).Sprite("lamp_light", 2, 2);
        lamp.AddComponent<OpenLight>();

        // Floor3: the way back down, a DragonBones lamp, a star and its sparkles.
        var back = Door<BackDoor>(floor3, "BackDoor", -12, SceneNameType.Floor2);
        // DoorType takes these back doors to Floor2, while backSceneName separately names Start.
        back.backSceneName = SceneNameType.Start;
        (back.openDoor, back.closeDoor) = DoorLeaves(back.gameObject);
        var backDB = Door<BackDoor_DB>(floor3, "BackDoorDB", -8, SceneNameType.Floor2);
        backDB.backSceneName = SceneNameType.Start;
        backDB.openDoorName = "open";
        B.Go("BackDoorDB_Anim", backDB.transform).Armature("close");
        var ceiling = B.Go("CeilingLamp", floor3.transform, -2, 3, 2);
        ceiling.Box(1.5f, 1);
        B.Go("CeilingLamp_Anim", ceiling.transform).Armature("opened");
        var lampDB = ceiling.AddComponent<OpenLightDB>();
        (lampDB.toOpenName, lampDB.openedName, lampDB.toCloseName, lampDB.closedName, lampDB.isCloseBackPlay) = ("open", "opened", "open", "closed", true);
        var star = B.Go("Star", floor3.transform, -6, 4, 1);
        star.Sprite("star", 0.5f, 0.5f);
        var starMove = star.AddComponent<Move_Star>();
        // The target is a RectTransform added to a plain object, so the cast at the sparkles'
        // target can succeed; the star starts at x -6 and the target is at x 6, with speed 2.
        starMove.target_Tf = B.Go("StarTarget", floor3.transform, 6, 4, 1).AddComponent<RectTransform>();
        starMove.speed = 2;
        var sparkles = B.Go("Sparkles", star.transform).AddComponent<ParMove>();
        sparkles.target = (RectTransform)starMove.target_Tf;

        foreach (var room in new[] { floor2, floor3 })
        {
            // Both floors point to the same camera sky.
            room.AddComponent<SceneWeather>().sky_Obj = sky;
            Window(room);
        }

        BanShi();
        BigMap();
    }

    /// <summary>A door of this kind with its DoorType, a collider, and a closed sprite.</summary>
    static T Door<T>(GameObject room, string name, float x, SceneNameType next, bool box = true) where T : Component
    {
        // Every door is 2 by 4 at y 0 and z 1; the closed sprite bears the door's own name.
        var go = B.Go(name, room.transform, x, 0, 1);
        go.Sprite(name, 2, 4);
        if (box) go.Box(2, 4);
        var door = go.AddComponent<T>();
        go.With<DoorType>().nextSceneNameType = next;
        return door;
    }

    static (GameObject open, GameObject close) DoorLeaves(GameObject door)
    {
        // Open starts inactive and Close active, so each door shows closed at first.
        var open = B.Go("Open", door.transform, active: false);
        open.Sprite("door_open", 2, 4);
        var close = B.Go("Close", door.transform);
        close.Sprite("door_close", 2, 4);
        return (open, close);
    }

    /// <summary>A window with the day and night outside: tap the sun (or moon) to switch.</summary>
    static void Window(GameObject room)
    {
        var window = B.Go("Window", room.transform, 2, 2, 5);
        var weather = window.AddComponent<ChangeWeather>();
        var day = B.Go("DayView", window.transform).Sprite("window_day", 3, 2);
        var night = B.Go("NightView", window.transform).Sprite("window_night", 3, 2);
        weather.day = new[] { day };
        weather.night = new[] { night };
        // An empty array rather than null: the day view has no extra objects.
        weather.day_Objs = new GameObject[0];
        weather.night_Objs = new[] { B.Go("NightStars", window.transform) };
        var sun = B.Go("Sun", window.transform, 1, 0.5f, -1);
        sun.Box2D(0.8f, 0.8f);
        sun.AddComponent<MyCollButton>();
        weather.sun_Tf = sun.transform;
        weather.sun_Spr = B.Go("SunSpr", sun.transform);
        weather.sun_Spr.Sprite("sun", 0.8f, 0.8f);
        weather.moon_Spr = B.Go("MoonSpr", sun.transform);
        weather.moon_Spr.Sprite("moon", 0.8f, 0.8f);
    }

    /// <summary>The character side panel at the foot of the screen (MyUI is in pixels; ScrollRange in world units), with one character.</summary>
    static void BanShi()
    {
        // The panel spans the whole 1920 by 1080 canvas with no image of its own.
        var panel = B.UI("BanShi", MainScene.UICanvas, 0, 0, 1920, 1080, image: false);
        panel.AddComponent<BanShi>();
        B.Button("Open_Btn", panel.transform, -860, -440);
        // Centred at y -650 and 223 tall, Ban spans y -761.5 to -538.5, so all but 1.5 pixels sit
        // below the screen's bottom edge at -540.
        var ban = B.UI("Ban", panel.transform, 0, -650, 1920, 223);
        ban.Box(1920, 223, 1);
        B.Button("Close_Btn", ban.transform, 860, 0);
        var renWu = B.UI("RenWu", ban.transform, 0, 0, 1600, 223).AddComponent<ScrollRect>();
        renWu.vertical = false;
        var range = B.UI("ScrollRange", renWu.transform, 0, 0, 16, 2, image: false);
        // At 108 pixels a unit the 16 by 2 range is 1728 by 216 pixels; inside RenWu's 1600 width
        // that leaves 128 pixels to scroll, and only sideways since vertical is off.
        range.transform.localScale = Vector3.one * 108;
        range.Box(16, 2);
        range.AddComponent<FitScroll>();
        renWu.content = (RectTransform)range.transform;
        Character(range.transform, "tuzi");
    }

    /// <summary>A character as the panel holds it: only the parts the game's code looks up.</summary>
    internal static GameObject Character(Transform parent, string name)
    {
        // Sizes here are world units; the SortingGroup keeps the character's sprites sorted
        // together.
        var go = B.UI(name, parent, 0, 0, 1.5f, 2);
        go.AddComponent<SortingGroup>();
        go.Box(1.5f, 2, 20);
        var head = B.Go("Head", go.transform, 0, 0.6f);
        head.Box(1, 0.8f);
        head.AddComponent<MyTitle>().Mytitle = _MyTitleEnum.characters_Tou;
        B.Go("Face", head.transform).Armature("moren");
        var body = B.Go("Body", go.transform, 0, -0.3f);
        body.Box(1, 1);
        B.Go("CBody", body.transform).Sprite(name + "_body", 1, 1);
        foreach (var arm in new[] { "LArm", "RArm" })
        {
            // Left arm at x -0.6, right at 0.6; each holds through its CharacterHand.
            var a = B.Go(arm, go.transform, arm == "LArm" ? -0.6f : 0.6f, -0.2f);
            a.Box(0.3f, 0.6f);
            a.AddComponent<CharacterHand>();
        }
        B.Go("LLeg", go.transform, -0.2f, -0.9f);
        B.Go("RLeg", go.transform, 0.2f, -0.9f);
        B.Go("Sit_Banshi", go.transform, active: false);
        var chara = go.AddComponent<Character>();
        // door is added to hitTitles after Reset, so it joins whatever list Reset leaves.
        Engine.Send(chara, "Reset");
        chara.hitTitles.Add(_MyTitleEnum.door);
        return go;
    }

    /// <summary>The big map of other games: its own camera following the dragged BMCam, three recycled background tiles with map items.</summary>
    static void BigMap()
    {
        // The whole map starts inactive under its own root.
        var root = B.Go("BigMap", active: false);
        var map = root.AddComponent<BigMap>();
        map.BMCam = B.Go("BMCam", root.transform).transform;
        var camGo = B.Go("BigMapCamera", root.transform, 0, 0, -10);
        // Depth 1 makes this camera draw after a depth-0 camera; it follows BMCam, held 10 units
        // back in z.
        camGo.AddComponent<Camera>().depth = 1;
        var follow = camGo.AddComponent<CameTaget>();
        follow.Target = map.BMCam;
        follow.offset = new Vector3(0, 0, -10);
        foreach (var (name, x) in new[] { ("BM_Back", -8f), ("BM_HaoPing", 8f) })
        {
            // The two buttons are children of the map camera, so they stay at x -8 and 8, y 4, on
            // screen as the view moves.
            var b = B.Go(name, camGo.transform, x, 4, 8);
            b.Sprite(name, 1.5f, 1);
            b.Box(1.5f, 1);
        }
        camGo.transform.Find("BM_Back").gameObject.AddComponent<BM_Back>();
        camGo.transform.Find("BM_HaoPing").gameObject.AddComponent<BM_HaoPing>();
        // Each entry is the object name, its label for MapItem, and whether it counts as a
        // download.
        var items = new[] { ("Home", "家庭", true), ("School", "学校", false), ("Mall", "商场", true), ("Farm", "农场", true) };
        for (int i = 0; i < 3; i++)
        {
            // Three tiles 20 wide sit end to end at x 0, 20 and 40.
            var bg = B.Go("Bg" + i, root.transform, 20 * i, 0, -1);
            bg.Sprite("bigmap_bg", 20, 10);
            map.mapeItems.Add(bg.Box(20, 10));
            bg.AddComponent<BM_Bg>();
            // Tile i takes items 2i and 2i+1 while they exist: tile 0 gets Home and School, tile 1
            // Mall and Farm, tile 2 none, since 4 is not below the count of 4.
            for (int k = 0; k < 2 && 2 * i + k < items.Length; k++)
            {
                var (name, itemName, download) = items[2 * i + k];
                // The first item of a tile goes at x -4, the second at 4.
                var item = B.Go(name, bg.transform, k == 0 ? -4 : 4, 0, -0.5f);
                item.Sprite("mapitem_" + name, 2, 2);
                item.Box(2, 2);
                var mi = item.AddComponent<MapItem>();
                (mi.itemName, mi.isDownload) = (itemName, download);
            }
        }
        var ui = B.Canvas("BigMapUI", root.transform, 30);
        map.back_Btn = B.Button("back_Btn", ui.transform, -860, 440);
        // The button that opens the map lives on the main UI canvas, top right, and holds the map
        // to open.
        B.Button("BigMap_Btn", MainScene.UICanvas, 700, 440).gameObject.AddComponent<BigMap_Btn>().bigMap = map;
    }
}
