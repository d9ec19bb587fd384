using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Furniture: edit mode, the furniture panel, placing and saving furniture (issue "Furniture").
/// Each house room carries a FurnitureSceneGlobal with its floor, front walls and ceiling; the
/// panel is a canvas drawn by the main camera (its items are dragged with OnMouse*, and the code
/// reads their world positions). The coin unlock's dialogs are the clinic part's (its floor tiles use
/// them too); the side panel whose characters editing hides is the rooms part's.
/// </summary>
public static class FurniturePart
{
    /// <summary>World units per canvas pixel on the furniture canvas (1080 pixels = the camera's 10 units).</summary>
    const float Px = 10f / 1080;

    public static void Build(GameObject floor2, GameObject floor3)
    {
        foreach (furnitureType t in Enum.GetValues(typeof(furnitureType))) RegisterPrefab(t);
        HouseRoom(floor2);
        HouseRoom(floor3);
        B.Go("FurnitureGlobal").AddComponent<FurnitureGlobal>();
        var floating = B.Go("FloatFurniture", null, 0, 1).AddComponent<FloatFurniture>();
        floating.floatFurniturePar = floating.transform;

        var canvas = B.Canvas("Banshi_Furniture", MainScene.Camera.transform, 15, MainScene.Camera);
        canvas.transform.localPosition = new Vector3(0, 0, 1);
        canvas.transform.localScale = Vector3.one * Px;
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
        var ui = canvas.transform;
        var leadMask = B.UI("FurnitureLeadMask", ui, 0, 0, 1920, 1080, active: false);
        var leadMask2 = B.UI("FurnitureLeadMask2", ui, 0, 0, 1920, 1080, active: false);
        var leadMaskColl = B.Go("FurnitureLeadMaskColl", MainScene.Camera.transform, 0, 0, 2, active: false);
        leadMaskColl.Box(2 * MainScene.HalfWidth, 10);

        var banshi = canvas.gameObject.AddComponent<Banshi_Furniture>();
        banshi.furnitureSpr = B.Blank("furniture_btn", 1.6f, 1.6f);
        banshi.leftArrowBgSpr = B.Blank("banshi_left", 4.4f, 10.8f);
        banshi.rightArrowBgSpr = B.Blank("banshi_right", 4.4f, 10.8f);
        banshi.lock_ByPay_Spr = B.Blank("lock_pay", 0.8f, 0.8f);
        banshi.lock_ByCoin_Obj = Engine.BuildPrefab(() =>
        {
            var lockObj = B.UI("Lock_Coin", null, 0, 0, 120, 120);
            B.Text("NeedCoin", lockObj.transform, 0, -40, "", 120, 40);
            return lockObj;
        });
        banshi.unlockStar_Effect = Engine.BuildPrefab(() =>
        {
            var star = B.Go("UnlockStar");
            star.AddComponent<Effect>().destroyType = Effect.DestroyType.gameobjectPoolCollect;
            return star;
        });
        banshi.buyBtn_RectTf = (RectTransform)MainScene.UICanvas.Find("Buy_Btn");

        // The delete tool slides in from the left edge, the panel from the right edge.
        var left = B.UI("Left", ui, -960, 0, 0, 0, false);
        var del = B.UI("FurnitureDel", left.transform, -78, 0, 160, 160).AddComponent<FurnitureDel>();
        banshi.furnitureDel = del;
        var right = B.UI("Right", ui, 960, 0, 0, 0, false);
        var panel = B.UI("FurnitureBanshi", right.transform, 250, 0, 440, 1080);
        banshi.furnitureBanshiPanel_RectTf = (RectTransform)panel.transform;
        banshi.banshiBgImg = panel.GetComponent<Image>();
        banshi.banshiBgImg.sprite = banshi.rightArrowBgSpr;
        banshi.banOpenClose_Btn = B.Button("OpenClose_Btn", panel.transform, -250, -350, 60, 160);
        var scroll = B.UI("ScrollView", panel.transform, 0, 0, 400, 1000).AddComponent<ScrollRect>();
        scroll.horizontal = false;
        var viewport = B.UI("Viewport", scroll.transform, 0, 0, 400, 1000, false);
        scroll.viewport = (RectTransform)viewport.transform;
        banshi.banScrollRect = banshi.banshiScrollRect = scroll;
        // Two tabs: the toys, then the furniture (the tutorial opens tab 1 and scrolls to electrical_1_1).
        var tabs = new[] { "Toys", "Furnitures" };
        var titlePanel = B.UI("TitlePanel", panel.transform, 640, 0, 0, 0, false);
        banshi.furnitureTitlePanel_RectTf = (RectTransform)titlePanel.transform;
        var titles = titlePanel.AddComponent<BanshiTitle_Furniture>();
        for (int i = 0; i < tabs.Length; i++)
        {
            titles.titleButtons.Add(B.Button("Title_" + tabs[i], titlePanel.transform, -300, 200 - 200 * i, 140, 140));
            banshi.furnitureContent.Add(B.UI(tabs[i], viewport.transform, 0, -1540, 400, 4000, false));
        }
        BanshiItem_Furniture guided = null;
        var count = new int[tabs.Length];
        foreach (furnitureType t in Enum.GetValues(typeof(furnitureType)))
        {
            int tab = Folder(t) == "toy" ? 0 : 1, k = count[tab]++;
            var item = B.UI(t.ToString(), banshi.furnitureContent[tab].transform, k % 2 * 200 - 100, 1940 - k / 2 * 180, 170, 170);
            var bi = item.AddComponent<BanshiItem_Furniture>();
            bi.furnitureType = t;
            bi.siteType = Kind(t).site;
            Engine.Send(bi, "Reset");
            if (t == furnitureType.electrical_1_1) guided = bi;
        }
        banshi.roomFullPanel = B.UI("RoomFull", panel.transform, 0, 0, 400, 600, active: false);
        var coin = B.UI("Coin", ui, 200, 470, 260, 90);
        banshi.allCoin_Text = B.Text("CoinText", coin.transform, 30, 0, "0", 180, 80);
        banshi.furniture_Btn = B.Button("Furniture_Btn", ui, 860, -200, 160, 160);
        banshi.furniture_Btn.GetComponent<Image>().sprite = B.Blank("furniture_confirm", 1.6f, 1.6f);

        // The tutorial's furniture lesson: the guided item, and the masks BeginnerLead turns on.
        // BeginnerLead is the clinic part's (built before this part): it is handed them here.
        var lesson = guided.gameObject.AddComponent<Lead_BanshiFurniture>();
        lesson.furniture_Bnashi = guided;
        var lead = ClinicMap.Lead;
        lead.banshiTitle_Furniture = titles;
        lead.furnitureLeadMask = leadMask;
        lead.furnitureLeadMask2 = leadMask2;
        lead.furnitureLeadMaskColl = leadMaskColl;
        lead.coinObj = coin;

        HintPanel(ui);
    }

    static string Folder(furnitureType t) => t.ToString().Split('_')[0];

    /// <summary>Where a kind of furniture goes and its size in world units.</summary>
    static (FurnitureSiteType site, float w, float h) Kind(furnitureType t) => Folder(t) switch
    {
        "picture" => (FurnitureSiteType.FrontWall, 1.5f, 1f),
        "carpet" => (FurnitureSiteType.InGround, 3f, 0.6f),
        "lamp" => (FurnitureSiteType.Ceiling, 1f, 2f),
        "bed" => (FurnitureSiteType.OnGround, 3f, 1.5f),
        _ => (FurnitureSiteType.OnGround, 2f, 2f),
    };

    /// <summary>The prefab at Resources "folder/type": a Furniture of its site type, touched through its BoxCollider, standing on "GroundColl".</summary>
    static void RegisterPrefab(furnitureType t)
    {
        var (site, w, h) = Kind(t);
        Prefabs.Add(Folder(t) + "/" + t, () =>
        {
            var go = B.Go(t.ToString());
            var sr = go.Sprite(t.ToString(), w, h);
            go.Box(w, h);
            go.AddComponent<DragMoveCam>();
            go.AddComponent<CreateTexture>().sprs = new[] { sr };
            Furniture f = site switch
            {
                FurnitureSiteType.FrontWall => go.AddComponent<Furniture_FrontWall>(),
                FurnitureSiteType.InGround => go.AddComponent<Furniture_InGround>(),
                FurnitureSiteType.Ceiling => go.AddComponent<Furniture_Ceiling>(),
                _ => go.AddComponent<Furniture_OnGround>(),
            };
            f.siteType = site;
            f.furnitureType = t;
            var ground = B.Go("GroundColl", go.transform);
            ground.Box2D(w, h);
            if (site == FurnitureSiteType.OnGround) Engine.Send(ground.AddComponent<OnGroundFurniture_GroundVessel>(), "Reset");
            if (t == furnitureType.electrical_1_2)
            {
                // A part turned by a finger around its pivot, within 45 degrees each way; its
                // upright child keeps its angle.
                var turn = B.Go("Turn", go.transform, 0, 0.6f, -0.2f);
                turn.Box(0.8f, 0.8f);
                var rotate = turn.AddComponent<Furniture_DragRotate>();
                rotate.rotateTf = turn.transform;
                rotate.reverseTf = B.Go("Upright", turn.transform, 0, 0.4f).transform;
                rotate.leftRotate = -45;
                rotate.rightRotate = 45;
            }
            if (site == FurnitureSiteType.Ceiling)
            {
                B.Go("UpPoint", go.transform, 0, h / 2);
                B.Go("DownPoint", go.transform, 0, h / 2 - 1);
            }
            return go;
        });
    }

    /// <summary>
    /// A house room's furniture places: the floor (a ground for standing pieces, and one to set
    /// pieces into, below the DropPoint line), two front walls with their corners, the ceiling.
    /// The floor and wall colliders stand at z 9, behind the room's own things, which a tap reaches first.
    /// </summary>
    static void HouseRoom(GameObject room)
    {
        float x = MainScene.HalfWidth + 5.9f;
        Ground(room, "Ground", _MyTitleEnum.trueGround, x, 4.5f);
        Ground(room, "InGround", _MyTitleEnum.furnitureVessel, x, -0.5f);
        B.Go("DropPoint", room.transform, 0, -1);
        B.Go("Ceiling", room.transform);
        var scene = room.AddComponent<FurnitureSceneGlobal>();
        // A fan on the wall, turned all the way round by a finger.
        var fan = B.Go("Fan", room.transform, -3, 3.5f);
        fan.Sprite("fan", 2, 2);
        fan.Box(2, 2);
        fan.AddComponent<DragRotate>().cam = MainScene.Camera;
        for (int i = 0; i < 2; i++)
        {
            float cx = i == 0 ? -7 : 7;
            var wall = B.Go("FrontWall" + i, room.transform, cx, 2.5f, 9);
            var v = wall.AddComponent<Vessel>();
            v.Mytitle = _MyTitleEnum.frontWall;
            v.pointCount = 3;
            B.Go("LeftDown", wall.transform, -6, -2);
            B.Go("RightDown", wall.transform, 6, -2);
            B.Go("RightUp", wall.transform, 6, 2);
            scene.frontWall_Coll2Ds.Add(wall.Box2D(12, 4, true));
        }
    }

    /// <summary>A floor vessel: its collider and, as its first children, the corners of the area pieces may take (from the floor line -5.2 up to top).</summary>
    static void Ground(GameObject room, string name, _MyTitleEnum title, float x, float top)
    {
        float cy = (top - 5.2f) / 2;
        var ground = B.Go(name, room.transform, 0, cy, 9);
        var v = ground.AddComponent<Vessel>();
        v.Mytitle = title;
        v.pointCount = 4;
        ground.Box2D(2 * x, top + 5.2f, true);
        var corners = new[] { (-x, -5.2f), (x, -5.2f), (x, top), (-x, top) };
        for (int i = 0; i < corners.Length; i++) B.Go("P" + i, ground.transform, corners[i].Item1, corners[i].Item2 - cy);
    }

    /// <summary>The help pages: a button shown while editing, and a panel paged left and right.</summary>
    static void HintPanel(Transform ui)
    {
        var hint = B.UI("FurnitureHintPanel", ui, 0, 0, 1920, 1080, false);
        var top = B.UI("Top", hint.transform, -700, 540, 0, 0, false);
        var btn = B.Button("FurnitureHintBtn", top.transform, 0, 78, 120, 120);
        B.Button("MaskButton", hint.transform, 0, 0, 1920, 1080, active: false);
        var panel = B.UI("Panel", hint.transform, 0, 0, 1200, 800, active: false);
        B.UI("HintImage", panel.transform, 0, 0, 1000, 700);
        B.Button("lBtn", panel.transform, -540, 0);
        B.Button("rBtn", panel.transform, 540, 0);
        var close = B.Button("CloseBtn", panel.transform, 540, 340);
        var hp = hint.AddComponent<FurnitureHintPanel>();
        Engine.Send(hp, "Reset");
        hp.furnitureHintBtn = btn;
        hp.closeBtn = close;
        for (int i = 0; i < 3; i++) hp.hintSprs.Add(B.Blank("furnitureHint_" + i, 10, 7));
    }
}
