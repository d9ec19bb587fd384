using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The OutClinic map (issue "Clinic"): a building of floor tiles on a world-space scroll view
/// (1 unit = 100 of its pixels) at the map's left, the confirm panels the locked tiles open, the thumbnail saver,
/// and the tutorial (BeginnerLead) with its hint hand.
/// </summary>
public static class ClinicMap
{
    /// <summary>The tutorial. Its furniture lesson's fields (banshiTitle_Furniture, the furnitureLeadMask
    /// objects, coinObj: the coin display) are the furniture part's to set; coinObj starts as a stand-in.</summary>
    public static BeginnerLead Lead;

    public static void Build(GameObject outClinic)
    {
        outClinic.AddComponent<ClinicOutGlobal>().unlockStar_Effect = ClinicPart.EffectPrefab("UnlockStar");
        B.Go("PicSaveRead").AddComponent<PicSaveRead>().renderTexture = new RenderTexture(192, 108, 0);

        var map = B.Canvas("Map", outClinic.transform);
        map.renderMode = RenderMode.WorldSpace;
        map.transform.localScale = Vector3.one * 0.01f;
        // The building stands on the map's left, away from the rest of the map and from the buttons of
        // the dialogs that open over it.
        var viewport = B.UI("Viewport", map.transform, -550, 0, 700, 1080);
        var scroll = viewport.AddComponent<ScrollRect>();
        scroll.horizontal = false;
        scroll.viewport = (RectTransform)viewport.transform;
        scroll.content = (RectTransform)B.UI("Content", viewport.transform, 0, 2439, 700, 3800, image: false).transform;
        var move = map.gameObject.AddComponent<ClinicOut_Move>();
        move.scrollRect = scroll;
        move.content_RTf = scroll.content;
        // The floors are sprites in world units, stacked from the clinic at the bottom.
        var floors = B.Go("Floors", scroll.content).transform;
        floors.localScale = new Vector3(100, 100, 1);
        var tiles = new List<ClinicOut_FloorItem>
        {
            Tile(floors, 0, SceneNameType.ClinicGame, FloorLockType.unlock),
            Tile(floors, 1, SceneNameType.Floor2, FloorLockType.unlock),
            Tile(floors, 2, SceneNameType.Floor3, FloorLockType.unlock),
            Tile(floors, 3, SceneNameType.Floor4, FloorLockType.lockByCoin, 100),
            Tile(floors, 4, SceneNameType.Floor5, FloorLockType.lockByPay),
        };

        // The confirm panels a coin-locked tile opens (the furniture panel's items use them too).
        var panels = B.Canvas("ConfirmPanels", null, 30).transform;
        var buy = ConfirmPanel<BuyFurniturePanel>(panels, "confim", "cancle");
        var notEnough = ConfirmPanel<CoinNotEnoughPanel>(panels, "confim");
        Engine.Send(buy, "Reset");
        Engine.Send(notEnough, "Reset");

        BuildLead(scroll, tiles);
    }

    static ClinicOut_FloorItem Tile(Transform floors, int id, SceneNameType next, FloorLockType lockType, int price = 0)
    {
        var go = B.Go("Tile_" + next, floors, 0, -26 + 5 * id);
        go.Sprite("floor_" + next, 6, 4.6f);
        go.Box2D(6, 4.6f);
        var thumb = B.Go("Thumb", go.transform, 0, 0, -0.1f).Sprite("floorThumb", 5, 4);
        var lockGo = B.Go("Lock", go.transform, 0, 0, -0.2f);
        lockGo.Sprite("floorLock", 6, 4.6f);
        B.Go("RoomPrice", lockGo.transform).AddComponent<TextMeshPro>().text = price > 0 ? price.ToString() : "";
        var tile = go.AddComponent<ClinicOut_FloorItem>();
        tile.ID = id;
        tile.nextSceneName = next;
        tile.lockType = lockType;
        tile.price = price;
        tile.floorThumbSR = thumb;
        // The scroll view lies under the tiles: a tap on a tile is the tile's.
        tile.ignoreUI = true;
        Engine.Send(tile, "Reset");
        return tile;
    }

    static T ConfirmPanel<T>(Transform canvas, params string[] buttons) where T : Component
    {
        var holder = B.UI(typeof(T).Name, canvas, 0, 0, 10, 10, image: false);
        var panel = B.UI("Panel", holder.transform, 0, 0, 1000, 700, active: false);
        for (int i = 0; i < buttons.Length; i++) B.Button(buttons[i], panel.transform, 200 - 400 * i, -250);
        return holder.AddComponent<T>();
    }

    /// <summary>The tutorial, in one place: the map's scroll view and tiles, the hint hand, the back button.</summary>
    static void BuildLead(ScrollRect scroll, List<ClinicOut_FloorItem> tiles)
    {
        var go = B.Go("BeginnerLead");
        var hand = B.Go("HintHand", go.transform, 0, 0, -2, active: false);
        B.Go("Hand", hand.transform).Sprite("hintHand", 1.5f, 1.5f);
        B.Go("ClickHint", hand.transform).AddComponent<ParticleSystem>();
        Lead = go.AddComponent<BeginnerLead>();
        Lead.hintHand = hand.AddComponent<HintHand>();
        Engine.Send(Lead.hintHand, "Reset");
        Lead.scrollRect = scroll;
        Lead.content = scroll.content;
        Lead.floorItems = tiles;
        Lead.backBtn = MainScene.UICanvas.Find("Back_Btn");
        Lead.coinObj = B.Go("LeadCoin", go.transform);
    }
}
