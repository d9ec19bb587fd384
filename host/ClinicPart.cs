using System;
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// The clinic (issues "Clinic", "Treatments"): the map's floor tiles and the tutorial (ClinicMap.cs),
/// and ClinicGame with its ClinicGameGlobal, the ten patients and the step prefabs it instantiates:
/// the front desk, the diagnosis, the reward, and one prefab per illness, each built by its own
/// host/ClinicTreatment_X.cs (a treatment not yet built there is a bare root with its IClinicGame).
/// ClinicGameGlobal and its camera sit at the origin, so each step's objects are placed in world
/// units on the 17.8 x 10 screen.
/// </summary>
public static class ClinicPart
{
    public static void Build(GameObject outClinic, GameObject clinicGame)
    {
        // The coin-locked and the pay-locked floors lead into rooms of their own.
        var rooms = new List<GameObject>(MainScene.Global.sceneObj);
        foreach (var floor in new[] { SceneNameType.Floor4, SceneNameType.Floor5 })
            rooms.Add(MainScene.Room(floor, -MainScene.HalfWidth - 6, MainScene.HalfWidth + 6, false));
        MainScene.Global.sceneObj = rooms.ToArray();
        ClinicMap.Build(outClinic);

        var go = B.Go("ClinicGameGlobal", clinicGame.transform);
        var game = go.AddComponent<ClinicGameGlobal>();
        // The game's own camera: a finger that pans the main camera doesn't move the clinic.
        game.gameCam = B.Go("GameCam", clinicGame.transform, 0, 0, -10).AddComponent<Camera>();
        game.gameCam.depth = 1;
        game.buLingEffect = B.Go("BuLing", go.transform).AddComponent<ParticleSystem>();
        game.StarColor_Effect = EffectPrefab("StarColor");
        foreach (SickRen ren in Enum.GetValues(typeof(SickRen))) game.ren_Objs.Add(Patient(ren));
        // The step prefabs, named as ClinicGameType. A treatment's own file replaces its bare root here
        // with its Build(), as ClinicTreatment_RedEyes does.
        game.clinicGamesPrefabs.AddRange(new[]
        {
            Prefab("Clinic", FrontDesk),
            Prefab("CheckSick", CheckSick),
            Prefab("GameReward", Reward),
            ClinicTreatment_UpsetStomach.Build(),
            ClinicTreatment_RedEyes.Build(),
            ClinicTreatment_HandCi.Build(),
            ClinicTreatment_Wound.Build(),
            ClinicTreatment_Acne.Build(),
            ClinicTreatment_Louse.Build(),
            ClinicTreatment_Ear.Build(),
            ClinicTreatment_Cold.Build(),
        });

        // The illness picker: a button per illness, wired to B1.
        var picker = B.Canvas("B1", clinicGame.transform, 15);
        var b1 = picker.gameObject.AddComponent<B1>();
        string[] picks = { "UpsetStomach", "RedEye", "HandCi", "Wound", "DouDou", "ShiZi", "Ear", "Cold" };
        for (int i = 0; i < picks.Length; i++)
            B.Button(picks[i], picker.transform, -900, 350 - i * 90, 100, 80).onClick.Wire(b1, picks[i]);
    }

    // ------------------------------------------------------------------ pieces the steps share

    /// <summary>A step prefab: a root named as its ClinicGameType, filled by build.</summary>
    public static GameObject Prefab(string name, Action<GameObject> build) => Engine.BuildPrefab(() =>
    {
        var root = B.Go(name);
        build(root);
        return root;
    });

    /// <summary>A pooled effect prefab that goes back to the pool (or hides) after a second.</summary>
    public static GameObject EffectPrefab(string name, Effect.DestroyType type = Effect.DestroyType.gameobjectPoolCollect, float delay = 1f) => Engine.BuildPrefab(() =>
    {
        var go = B.Go(name);
        var effect = go.AddComponent<Effect>();
        effect.destroyType = type;
        effect.delayTime = delay;
        return go;
    });

    /// <summary>The tray hand (Stomach_Hand) the tools sit on; it slides in to the screen's right edge.</summary>
    public static Stomach_Hand Hand(Transform parent, float y = -2.5f)
    {
        var hand = B.Go("Hand", parent, 6, y, -1);
        hand.Sprite("hand", 3, 2);
        B.Go("Alighing", hand.transform, 1.5f);
        return hand.AddComponent<Stomach_Hand>();
    }

    /// <summary>A dragged tool (DragStuff): a sorting group, a 3D collider to grab, and child 0 "HitColl", its hit area.</summary>
    public static T Tool<T>(string name, Transform parent, float x, float y, float w = 1.5f, float h = 1.5f) where T : DragStuff
    {
        var go = B.Go(name, parent, x, y, -0.5f);
        go.AddComponent<SortingGroup>();
        go.Sprite(name, w, h);
        go.Box(w, h);
        B.Go("HitColl", go.transform).Box2D(w / 2, h / 2, true);
        return go.AddComponent<T>();
    }

    /// <summary>The Next button a step slides in ("next_Btn" with its "Alighing" edge).</summary>
    public static GameObject NextBtn(Transform parent, float x, float y)
    {
        var btn = B.Go("next_Btn", parent, x, y, -1, active: false);
        btn.Sprite("next_Btn", 2, 1.2f);
        btn.Box(2, 1.2f);
        btn.AddComponent<MyCollButton>();
        B.Go("Alighing", btn.transform, 1.2f);
        return btn;
    }

    /// <summary>The count-down clock (Clock) that slides in at the right edge.</summary>
    public static Clock Clock(Transform parent)
    {
        var clock = B.Go("Clock", parent, 6, 3, -1, active: false);
        clock.Sprite("clock", 2, 2);
        B.Go("Alighing", clock.transform, 1.2f);
        ToysPart.ClockHand(clock.transform);
        return clock.AddComponent<Clock>();
    }

    /// <summary>One child per patient, named by SickRen and hidden; the treatment shows the one in play.</summary>
    public static void Charas(Transform parent, Action<Transform> each)
    {
        foreach (SickRen ren in Enum.GetValues(typeof(SickRen)))
        {
            var chara = B.Go(ren.ToString(), parent, active: false);
            B.Go("Body", chara.transform).Armature();
            each(chara.transform);
        }
    }

    // ------------------------------------------------------------------ the patients and the steps

    /// <summary>A patient (ren_Objs): its Clinic_Chara, a collider to tap, an armature and a "Mouth".</summary>
    static GameObject Patient(SickRen ren) => Engine.BuildPrefab(() =>
    {
        var go = B.Go(ren.ToString());
        go.Box2D(2.5f, 3.5f);
        B.Go("Body", go.transform).Armature();
        B.Go("Mouth", go.transform, 0, 1);
        go.AddComponent<Clinic_Chara>().renType = ren;
        return go;
    });

    /// <summary>The front desk (ClinicGlobal): the door, the nurse, coins, level and exp, the level-up panel.</summary>
    static void FrontDesk(GameObject root)
    {
        var desk = root.AddComponent<ClinicGlobal>();
        var door = B.Go("Door", root.transform, -6, 0, 2);
        door.Sprite("door_day_close", 3, 5);
        desk.clinicDoor = door.AddComponent<ClinicDoor>();
        desk.clinicDoor.day_Open = B.Blank("door_day_open", 3, 5);
        desk.clinicDoor.day_Close = B.Blank("door_day_close", 3, 5);
        desk.clinicDoor.night_Open = B.Blank("door_night_open", 3, 5);
        desk.clinicDoor.night_Close = B.Blank("door_night_close", 3, 5);
        desk.creatPoint = B.Go("CreatPoint", root.transform, -6, -1.5f).transform;
        desk.walkEndPoint = B.Go("WalkEndPoint", root.transform, 0, -1.5f).transform;
        desk.clickEffect = EffectPrefab("ClickEffect");
        desk.ppt_UAC = B.Go("Nurse", root.transform, 5, -1, 1).Armature("hd");
        var jar = B.Go("CoinJar", root.transform, -3, 2.5f, 1);
        jar.Sprite("coinJar", 1.5f, 1.5f);
        jar.Box(1.5f, 1.5f);
        jar.AddComponent<ClickCreateDropCoin>().effect = EffectPrefab("DropCoin");
        // The coin particles switch themselves off when they are done.
        var coins = B.Go("CoinMove", root.transform, active: false);
        desk.coinMove_Par = coins.AddComponent<ParticleSystem>();
        var done = coins.AddComponent<Effect>();
        done.destroyType = Effect.DestroyType.justHide;
        done.delayTime = 1.5f;

        var canvas = B.Canvas("Canvas", root.transform, 5);
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.transform.localScale = Vector3.one * (10f / 1080);
        desk.level_Text = B.Text("Level", canvas.transform, -700, 450);
        desk.expProgress = B.UI("ExpProgress", canvas.transform, -400, 450, 300, 40).GetComponent<Image>();
        desk.expProgress.type = Image.Type.Filled;
        desk.expProgress.raycastTarget = false;
        desk.allCoin_Text = B.Text("AllCoin", canvas.transform, 600, 450);

        var panel = desk.upgradePanel = B.Go("UpgradePanel", root.transform, 0, 0, -3).AddComponent<Clinic_UpgradePanel>();
        panel.darkMask = B.Go("DarkMask", panel.transform, 0, 0, 1, active: false);
        panel.darkMask.Sprite("darkMask", 1, 1);
        panel.panel = B.Go("Panel", panel.transform, active: false).transform;
        panel.panel.gameObject.Sprite("upgradePanel", 8, 6);
        panel.textMeshPro = B.Go("GetCoin", panel.panel).AddComponent<TextMeshPro>();
        var cont = B.Go("ContinueBtn", panel.panel, 0, -2.2f, -0.1f);
        cont.Sprite("continueBtn", 2.5f, 1);
        cont.Box(2.5f, 1);
        panel.continueBtn = cont.AddComponent<MyCollButton>();
    }

    /// <summary>The diagnosis (CheckSickGlobal): the CT, its screens, the moving lights, the scan bar and the illness marks.</summary>
    static void CheckSick(GameObject root)
    {
        var check = root.AddComponent<CheckSickGlobal>();
        check.standPoint = B.Go("StandPoint", root.transform, -2, -1.5f).transform;
        check.UAC = B.Go("CT", root.transform, -2, 0, 1).Armature("hd");
        check.screen_SR = B.Go("Screen", root.transform, 5, 3, 1).Sprite("screen0", 3, 2);
        for (int i = 0; i < 3; i++) check.screenSprs.Add(B.Blank("screen" + i, 3, 2));
        for (int i = 0; i < 2; i++)
        {
            var light = B.Go("BlueLight" + i, root.transform, -4 + 4 * i, 0, 0.5f).AddComponent<CheckSick_BlueLight>();
            light.moveEndLocalPosX = -2 + 4 * i;
            light.duration = 2;
            B.Go("Light", light.transform).Sprite("blueLight", 0.5f, 6);
            check.blueLightList.Add(light);
        }
        check.bodyScan_Tf = B.Go("BodyScan", root.transform, -2, 7.93f, 0.5f).transform;
        check.bodyScan_Tf.gameObject.Sprite("bodyScan", 4, 0.3f);

        var mark = B.Go("SickMark", root.transform, 5, 0, -0.5f);
        foreach (RenSickType sick in Enum.GetValues(typeof(RenSickType)))
            if (sick != RenSickType.none) B.Go(sick.ToString(), mark.transform, active: false).Sprite("mark_" + sick, 3, 2);
        NextBtn(mark.transform, 0, -3);
        check.sickMark = mark.AddComponent<Checksick_SickMark>();
    }

    /// <summary>The reward (GameRewardGlobal): clapping hands, the patient's food on the tray hand, balloons, Next.</summary>
    static void Reward(GameObject root)
    {
        var reward = root.AddComponent<GameRewardGlobal>();
        B.Go("CharaPar", root.transform, -1, -2.5f);
        reward.bulingEffect = B.Go("Buling", root.transform, active: false);
        for (int i = 0; i < 2; i++)
        {
            reward.lHands.Add(ClapHand("LHand" + i, root.transform, -1, 2 - 3 * i));
            reward.rHands.Add(ClapHand("RHand" + i, root.transform, 1, 2 - 3 * i));
        }
        reward.hand = Hand(root.transform);
        reward.hand.gameObject.SetActive(false);
        reward.food = Tool<GameReward_Food>("Food", reward.hand.transform, -1.5f, 0);
        reward.food.xinxinEffect = B.Go("Xinxin", root.transform, 0, 2, active: false);
        foreach (SickRen ren in Enum.GetValues(typeof(SickRen)))
        {
            var food = B.Go("food_" + ren, reward.food.transform, active: false);
            food.Sprite(food.name, 1.2f, 1.2f);
            reward.food.allFoods.Add(food);
        }
        reward.balloonObj = new[] { Engine.BuildPrefab(() =>
        {
            var balloon = B.Go("Balloon");
            balloon.Sprite("balloon", 1.2f, 1.6f);
            balloon.Box(1.2f, 1.6f);
            B.Go("ExplodePoint", balloon.transform, 0, 0.3f);
            balloon.AddComponent<GameReward_Balloon>().explodeEffect = EffectPrefab("BalloonExplode");
            return balloon;
        }) };
        NextBtn(root.transform, 0, -3.5f);
    }

    static Transform ClapHand(string name, Transform parent, int side, float y)
    {
        var hand = B.Go(name, parent, side * 7, y, -1, active: false);
        hand.Sprite("clapHand", 2, 2);
        B.Go("Alighing", hand.transform, side);
        return hand.transform;
    }
}
