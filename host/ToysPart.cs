using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tools, toys and sound (issue "Tools, toys and sound"), in front (z -1) of the rooms' walls,
/// floors and doors, along the floor. Floor2, in its right half (its first view is left free for
/// furniture): the printer, the photo camera (it writes a screenshot when the room first opens),
/// the TV and the mine cart on its rail. Floor3, in its first view: the painting board and its brushes (a canvas of its own in the room), the music
/// box, the toy chest, an apple, the slide, the room's little game; on the wall the talking clock,
/// the hint signs by language and a DragonBones sign. The side panel gets two dragons, characters
/// whose mouths eat (DragonMouth, and DragonMouthDB with its random idle animations).
/// </summary>
public static class ToysPart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
        Transform f2 = floor2.transform, f3 = floor3.transform;
        Printer(Item("Printer", f2, 4, -3.5f, 2, 1.2f));
        PhotoCamera(Item("PhotoCamera", f2, 6.5f, -3.5f, 1.2f, 1));
        Tv(Item("TV", f2, 9, -3.5f, 2, 1.4f).AddComponent<SwitchScreen>());
        var cart = Item("KuangChe", f2, 11, -4.2f, 1, 0.7f).AddComponent<KuangChe>();
        (cart.left_Tf, cart.right_Tf, cart.wheelRotate, cart.canMove) = (B.Go("RailLeft", f2, 11, -4.2f).transform, B.Go("RailRight", f2, 13, -2.8f).transform, 60, true);
        foreach (var (wheel, x) in new[] { ("WheelL", -0.3f), ("WheelR", 0.3f) }) B.Go(wheel, cart.transform, x, -0.35f, -0.05f).Sprite("wheel", 0.3f, 0.3f);

        Painter(f3, -9.5f, -3.5f);
        var clock = Item("WallClock", f3, -5.5f, 3, 1, 1);
        clock.AddComponent<MyCollButton>().OnMouseClick.Wire(clock.AddComponent<TellingTime>(), "TellTime");
        var box = Item("MusicBox", f3, -5.5f, -3.5f, 1.2f, 1.2f);
        B.Go("MusicBox_Anim", box.transform).Armature("idle");
        var music = box.AddComponent<PlayAnimRandom_Click>();
        (music.animNames, music.soundType, music.delayAudio) = (new[] { "idle", "dance", "spin" }, new[] { SoundType.huanhu, SoundType.handclap }, 0.3f);
        var chest = Item("ToyChest", f3, -3.5f, -3.5f, 1.5f, 1.2f);
        B.Go("ToyChest_Anim", chest.transform).Armature("close");
        var lid = chest.AddComponent<PlayDBAnimFB>();
        (lid.startAnimName, lid.animName) = ("close", "open");
        var apple = Item("Apple", f3, -1.5f, -4, 0.6f, 0.6f);
        apple.AddComponent<FoodTitle>().foodType = FoodEnum.apple;
        apple.AddComponent<Food>().canRebuild = true;
        Slide(f3);
        var little = B.Go("LittleGame", f3, -1, 1.5f, -1).AddComponent<LittleGame>();
        little.thisSceneType = SceneNameType.Floor3;
        little.game_Obj = Engine.BuildPrefab(() => { var g = B.Go("BubbleGame"); g.Sprite("bubble_game", 1, 1); return g; });
        var hint = B.Go("Hint", f3, -10, 3.5f, -1).AddComponent<SetHintLanguage>();
        (hint.englishs, hint.chineses) = (new[] { B.Go("Hint_en", hint.transform) }, new[] { B.Go("Hint_zh", hint.transform) });
        foreach (var text in hint.englishs.Concat(hint.chineses)) text.Sprite(text.name, 2, 0.6f);
        var sign = B.Go("Sign", f3, -10, 2.5f, -1);
        sign.Armature("idle");
        var signText = sign.AddComponent<SetLanguage_DB>();
        (signText.slotName, signText.index_CH, signText.index_EN) = ("text", 1, 2);

        if (Resources.Load<GameObject>("Effect/Smoke_Food") == null)
            Prefabs.Add("Effect/Smoke_Food", () => { var s = B.Go("Smoke_Food"); s.AddComponent<Effect>(); return s; });
        var range = MainScene.UICanvas.Find("BanShi/Ban/RenWu/ScrollRange");
        Dragon<DragonMouth>(range, "lang", 2);
        var dragon = Dragon<DragonMouthDB>(range, "bianfu", 4);
        var anim = B.Go("DragonAnim", dragon.GetComponentInParent<Character>().transform, 0.6f, -0.6f);
        anim.Armature("idle");
        var idle = anim.AddComponent<PlayAnimRandomTime>();
        (idle.startAnimName, idle.animNames, idle.randomPlay) = ("idle", new[] { "wag", "roar" }, true);
        (dragon.playAnimRandom, dragon.eatAnimName, dragon.delayTime) = (idle, "eat", 0.3f);
    }

    /// <summary>The clock's hand (for the clinic's count-down clock): one turn in 12 s, the paused tween "time" that Clock.ShowAndCountTime plays.</summary>
    public static void ClockHand(Transform clock)
    {
        var hand = B.Go("Hand", clock, 0, 0, -0.1f);
        hand.Sprite("clock_hand", 0.1f, 0.8f);
        var turn = hand.AddComponent<DOTweenAnimation>();
        (turn.animationType, turn.endValueV3, turn.duration, turn.optionalRotationMode, turn.easeType) = (DOTweenAnimationType.LocalRotate, new Vector3(0, 0, -360), 12, RotateMode.FastBeyond360, Ease.Linear);
        (turn.id, turn.autoPlay, turn.autoKill) = ("time", false, false);
    }

    /// <summary>A thing in a room: a blank sprite and a collider of its size, in front of the room.</summary>
    static GameObject Item(string name, Transform room, float x, float y, float w, float h)
    {
        var go = B.Go(name, room, x, y, -1);
        go.Sprite(name, w, h);
        go.Box(w, h);
        return go;
    }

    /// <summary>Blank sheets stacked behind the top; a printed sheet (a Goods) slides out below.</summary>
    static void Printer(GameObject go)
    {
        var printer = go.AddComponent<Printer>();
        printer.paper_Par = B.Go("Papers", go.transform, 0, 0.3f, 0.1f).transform;
        for (int i = 0; i < 2; i++) B.Go("Paper" + i, printer.paper_Par).Sprite("paper_blank", 0.8f, 1);
        printer.whitePaperEndPosY_L = 0.5f;
        printer.createPaper_Par = B.Go("PrintOut", go.transform, 0, -0.2f, -0.1f).transform;
        printer.createPaperEndPosY_L = -0.9f;
        printer.createPaper_Obj = Engine.BuildPrefab(() =>
        {
            var paper = B.Go("PrintedPaper");
            paper.Sprite("paper", 0.8f, 1);
            paper.Box(0.8f, 1);
            paper.AddComponent<Goods>().canMove = true;
            return paper;
        });
        foreach (var name in new[] { "paper_cat", "paper_house", "paper_flower" }) printer.paperSprs.Add(B.Blank(name, 0.8f, 1));
    }

    /// <summary>The photo camera: its lens camera renders into a texture; a tap flashes and a picture (a mesh showing the capture) slides out.</summary>
    static void PhotoCamera(GameObject go)
    {
        B.Go("PicturePoint", go.transform, 0, 0.2f);
        B.Go("FlashLight", go.transform, 0.3f, 0.3f, -0.1f, active: false).Sprite("flash", 0.6f, 0.6f);
        var tex = new RenderTexture(192, 108, 0) { name = "PhotoCameraView" };
        var lens = B.Go("Lens", go.transform);
        var cam = lens.AddComponent<Camera>();
        (cam.depth, cam.targetTexture) = (-1, tex);
        lens.AddComponent<ScreenShotToPng>();
        var take = go.AddComponent<TakePicture>();
        (take.takePictureCam, take.screenShot, take.tex) = (cam, go.AddComponent<ScreenShot>(), tex);
        take.picture = Engine.BuildPrefab(() =>
        {
            var pic = B.Go("Picture");
            B.Go("Photo", pic.transform).AddComponent<MeshRenderer>();
            return pic;
        });
    }

    /// <summary>The TV: two programmes and, for a null entry, the eye.</summary>
    static void Tv(SwitchScreen tv)
    {
        tv.screen_SR = B.Go("Screen", tv.transform, 0, 0, -0.05f).AddComponent<SpriteRenderer>();
        tv.eye_Obj = B.Go("Eye", tv.transform, 0, 0, -0.1f);
        tv.eye_Obj.Sprite("tv_eye", 1, 0.8f);
        tv.screenSprs.AddRange(new[] { B.Blank("tv_cartoon", 1.8f, 1.2f), B.Blank("tv_animals", 1.8f, 1.2f), null });
    }

    /// <summary>The painting board (a RawImage the brush strokes are written into) and three brushes, on a canvas in the room, 100 pixels a unit.</summary>
    static void Painter(Transform room, float x, float y)
    {
        var canvas = B.Canvas("Painter", room, 5);
        (canvas.renderMode, canvas.worldCamera) = (RenderMode.WorldSpace, MainScene.Camera);
        canvas.transform.localPosition = new Vector3(x, y, -1);
        canvas.transform.localScale = Vector3.one * 0.01f;
        canvas.gameObject.AddComponent<MyPainter>();
        var board = B.UI("Board", canvas.transform, 0, 0, 300, 160, image: false);
        board.AddComponent<Paint>().uiTex = board.AddComponent<RawImage>();
        var brushes = new[] { ("Brush_Red", Color.red, 8, 70f), ("Brush_Blue", new Color(0, 0, 1), 15, 0f), ("Eraser", new Color(1, 1, 1, 0), 20, -70f) };
        foreach (var (name, color, size, by) in brushes)
        {
            var brush = B.Button(name, canvas.transform, 210, by, 60, 60).gameObject.AddComponent<Brush>();
            (brush.color, brush.brushSize) = (color, size);
        }
    }

    /// <summary>The slide: its seat takes a character dropped onto it (a vessel always full, wired to HuaTi.PlayHuati), which rides down with the seat's "huati1" tween.</summary>
    static void Slide(Transform room)
    {
        var slide = B.Go("Slide", room, 0.5f, -1.5f, -1);
        slide.Sprite("slide", 2.5f, 3);
        var seat = B.Go("HuaTi", slide.transform, -0.8f, 1);
        seat.Box2D(1, 0.6f);
        seat.Box(1, 0.6f);
        var vessel = seat.AddComponent<Vessel>();
        (vessel.Mytitle, vessel.maxCount, vessel.putInEase, vessel.howDoWenSetFull) = (_MyTitleEnum.chair, 0, Ease.Unset, SetFull.noMove);
        var huati = seat.AddComponent<HuaTi>();
        (huati.fromRotateZ, huati.toRotateZ, huati.HuaTiTime) = (40, 10, 1.5f);
        vessel.onVesselFull.Wire(huati, "PlayHuati");
        var ride = seat.AddComponent<DOTweenAnimation>();
        (ride.animationType, ride.endValueV3, ride.duration, ride.id, ride.autoPlay, ride.autoKill) = (DOTweenAnimationType.LocalMove, new Vector3(0.8f, -1.2f, 0), 1.5f, "huati1", false, false);
    }

    /// <summary>A dragon in the side panel: a character (named, as every character, by the SoundType of its voice) with an eating "Mouth" (where the code looks for a character's mouth).</summary>
    static T Dragon<T>(Transform range, string name, float x) where T : Component
    {
        var go = RoomsPart.Character(range, name);
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, 0);
        HousePart.Clothe(go.transform);
        var mouth = B.Go("Mouth", go.transform, 0, 0.4f);
        mouth.Box(0.6f, 0.4f, 20);
        mouth.AddComponent<MyTitle>().Mytitle = _MyTitleEnum.character_Mouth;
        return mouth.AddComponent<T>();
    }
}
