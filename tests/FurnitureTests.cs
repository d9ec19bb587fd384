/*
 * Tests for furniture edit mode in the house rooms, driven through Play by taps and drags in
 * Floor2, which is reached from the map's house sign. InFloor2 edits the save before entering, and
 * Editing also opens edit mode on the furniture tab. The small finders read parents, items and the
 * panel's x position. The tests check where a piece lands by its parent, the counts in
 * FurnitureGlobal's scene lists, each room's saved furnitureDatas, and coin and pay locks. Every
 * test ends by asserting that the engine recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class FurnitureTests
{
    /// <summary>
    /// Reads the data the SaveReadInfo singleton holds right now, as opposed to play.Saved.
    /// </summary>
    static MyDataInfo Data => MonoSingleton<SaveReadInfo>.Instance.DataInfo;
    static GameObject Find(string name) => GameHost.Find(name);
    static string Parent(string name) => Find(name).transform.parent.name;
    static BanshiItem_Furniture Item(string name) => Find(name).GetComponent<BanshiItem_Furniture>();
    /// <summary>
    /// Unity's implicit bool conversion on the texture gives false when it is null or destroyed, so
    /// this reports whether the border still has its image.
    /// </summary>
    static bool BorderShown(string piece) => Find(piece).GetComponent<Furniture>().border.sprite.texture;
    /// <summary>
    /// In the first test the panel sits at x −223 when open, 147 when tucked by OpenClose, and 250
    /// when edit mode is closed.
    /// </summary>
    static float PanelX => MonoSingleton<Banshi_Furniture>.Instance.furnitureBanshiPanel_RectTf.anchoredPosition.x;

    /// <summary>A player past the tutorial, with these coins and this furniture saved, in Floor2 (by the map's house sign).</summary>
    static Play InFloor2(int coins = 0, List<furnitureData> floor2 = null) => Play.Returning(data =>
    {
        // Coins always replace the saved value, with 0 by default. A given floor2 list replaces
        // Floor2's saved furniture.
        data.coin = coins;
        if (floor2 != null) data.furnitureDatas[SceneNameType.Floor2] = floor2;
    }).Do("tap HouseSign", "wait 4");

    /// <summary>Floor2 in edit mode, on the furniture tab.</summary>
    static Play Editing(int coins = 0) => InFloor2(coins).Do("tap Furniture_Btn", "wait 1", "tap Title_Furnitures", "wait 1");

    [Fact]
    public void EditMode_TheButtonInAHouseRoomSlidesThePanelInWithItsTabs_AndClosingSavesTheRoom()
    {
        var play = Play.Returning();
        // There is no furniture button on the map; it appears only in a house room.
        Assert.Null(Find("Furniture_Btn"));

        // The second tap comes during the slide and is ignored.
        play.Do("tap HouseSign", "wait 4", "tap Furniture_Btn", "tap Furniture_Btn", "wait 1");
        Assert.True(MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture);
        Assert.Equal(-223, PanelX, 1);
        Assert.False(MonoSingleton<BanShi>.Instance.open_Btn.interactable);
        Assert.NotNull(Find("FurnitureHintBtn"));
        Assert.NotNull(Find("toy_1_1"));
        Assert.Null(Find("electrical_1_1"));
        // Title_Furnitures switches tabs, from the toy items to the electrical ones.
        play.Do("tap Title_Furnitures", "wait 1");
        Assert.NotNull(Find("electrical_1_1"));
        Assert.Null(Find("toy_1_1"));
        play.Do("tap OpenClose_Btn", "wait 1");
        Assert.Equal(147, PanelX, 1);
        // Closing edit mode returns the panel to 250 and saves Floor2's furniture, here an empty
        // list.
        play.Do("tap OpenClose_Btn", "wait 1", "tap Furniture_Btn", "wait 2");
        Assert.False(MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture);
        Assert.Equal(250, PanelX, 1);
        Assert.True(MonoSingleton<BanShi>.Instance.open_Btn.interactable);
        Assert.Null(Find("FurnitureHintBtn"));
        Assert.Empty(play.Saved.furnitureDatas[SceneNameType.Floor2]);

        // The fourth click goes through the interstitial gate; with no ad ready the panel opens at once.
        play.Do("tap Furniture_Btn", "wait 1");
        Assert.True(MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APiecePlacedOnTheFloor_IsSavedOnClose_AndIsInPlaceAfterQuittingAndStartingAgain()
    {
        // Dropped at screen point (700, 300), the copy lands on the floor under Ground, and its
        // border shows while editing.
        var play = Editing().Do("drag electrical_1_1 to 700 300", "wait 1");
        var pos = Find("electrical_1_1(Clone)").transform.position;
        Assert.Equal("Ground", Parent("electrical_1_1(Clone)"));
        Assert.True(play.Printed("[audio] putFurniture"));
        Assert.True(Find("electrical_1_1(Clone)/border(Clone)").activeSelf);

        // quit ends the run after the close has saved. A new Play on the same data folder then
        // starts again from that save.
        play.Do("tap Furniture_Btn", "wait 2", "quit");
        var saved = play.Saved.furnitureDatas[SceneNameType.Floor2].Single();
        Assert.Equal(furnitureType.electrical_1_1, saved.furnitureType);
        Assert.Equal(pos, saved.pos_W);

        new Play(dataFolder: play.DataFolder).ToMap().Do("tap HouseSign", "wait 4");
        Assert.Equal(pos, Find("electrical_1_1(Clone)").transform.position);
        Assert.Equal("Ground", Parent("electrical_1_1(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PiecesLandByTheirSite_AndOneAboveTheDropLineFloats_OnlyOne_UntilClosingDeletesIt()
    {
        // Each piece goes under the parent for its site: the picture on FrontWall0, the carpet on
        // InGround, and the lamp on Ceiling, with y between 4.4 and 5.4. electrical_1_2, dropped
        // high at y 750, floats.
        var play = Editing().Do("drag picture_1_1 to 500 800", "drag carpet_1_1 to 600 150", "drag lamp_1_1 to 800 900",
            "drag electrical_1_2 to 700 750", "wait 1");
        Assert.Equal("FrontWall0", Parent("picture_1_1(Clone)"));
        Assert.Equal("InGround", Parent("carpet_1_1(Clone)"));
        Assert.Equal("Ceiling", Parent("lamp_1_1(Clone)"));
        Assert.InRange(Find("lamp_1_1(Clone)").transform.position.y, 4.4f, 5.4f);
        Assert.Equal("FloatFurniture", Parent("electrical_1_2(Clone)"));

        // A second floating piece replaces the first, so electrical_1_2 is removed.
        play.Do("drag electrical_1_1 to 900 750", "wait 1");
        Assert.Null(Find("electrical_1_2(Clone)"));
        Assert.Equal("FloatFurniture", Parent("electrical_1_1(Clone)"));

        // Closing deletes the floating piece, leaving three saved. Both lists are sorted, so their
        // order does not matter.
        play.Do("tap Furniture_Btn", "wait 2");
        Assert.Null(Find("electrical_1_1(Clone)"));
        var saved = play.Saved.furnitureDatas[SceneNameType.Floor2].Select(d => d.furnitureType).OrderBy(t => t);
        Assert.Equal(new[] { furnitureType.picture_1_1, furnitureType.carpet_1_1, furnitureType.lamp_1_1 }.OrderBy(t => t), saved);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APieceDroppedOnAnother_IsMovedAside()
    {
        // Two drops on the same spot. The second copy is moved so that the two end bounds no
        // longer overlap in x and y.
        Editing().Do("drag electrical_1_1 to 700 300", "wait 1", "drag electrical_1_1 to 700 300", "wait 1");
        var pieces = MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.OnGround];
        Assert.Equal(2, pieces.Count);
        Assert.All(pieces, p => Assert.Equal("Ground", p.transform.parent.name));
        Assert.False(MyUtil.Intersects_IgnoreZ(pieces[0].endBounds, pieces[1].endBounds));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnItemTappedWithoutBeingDraggedOut_LeavesTheRoomsCount_AlsoOneThatCannotBeDragged()
    {
        // One piece short of a full room: the taps take none out, so the next piece placed fills it.
        var carpets = Enumerable.Range(0, FurnitureGlobal.maxFurnitureCountEachScene - 1).Select(i => new furnitureData
        {
            furnitureType = furnitureType.carpet_1_1,
            siteType = FurnitureSiteType.InGround,
            pos_W = new Vector3(-10, -3, 0),
            parentPath = "InGround",
            endBounds = new BoundsData { center = new Vector3(-10, -3, 0), size = new Vector3(3, 0.6f, 0) },
        }).ToList();
        var play = InFloor2(floor2: carpets).Do("tap Furniture_Btn", "wait 1", "tap Title_Furnitures", "wait 1");
        // With canDrag false, this item's tap also covers the case of an item that cannot be
        // dragged.
        Item("electrical_1_2").canDrag = false;
        play.Do("tap electrical_1_2", "wait 1", "tap electrical_1_1", "wait 1");
        Assert.Null(Find("RoomFull"));
        // This placement is the room's last allowed piece, so RoomFull appears.
        play.Do("drag electrical_1_1 to 700 300", "wait 1");
        Assert.NotNull(Find("RoomFull"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APiecesBorderKeepsItsImage_WhenAnotherOfItsTypeIsDeleted_OrLeftInAnotherRoomForTheMap()
    {
        // The tap leaves an unseen copy waiting in the pool; it is the next one dragged out.
        var play = Editing().Do("drag electrical_1_1 to 700 300", "wait 1", "tap electrical_1_1", "wait 1",
            "drag electrical_1_1(Clone) to 78 540", "wait 1", "drag electrical_1_1 to 700 300", "wait 1");
        // The tapped item's hidden copy was deleted on the tool, yet the piece dragged out
        // afterwards still shows its border image.
        Assert.True(BorderShown("electrical_1_1(Clone)"));

        // A new one in Floor2 and one in Floor3 like it; Floor2 is left for the map, then Floor3 shown.
        play.Do("drag electrical_1_1 to 700 300", "wait 1", "tap Furniture_Btn", "wait 2", "tap Door_Floor3", "tap Door_Floor3", "wait 4",
            "tap Furniture_Btn", "wait 1", "tap Title_Furnitures", "wait 1", "drag electrical_1_1 to 700 300", "wait 1", "tap Furniture_Btn", "wait 2",
            "tap BackDoor", "tap BackDoor", "wait 4", "tap Back_Btn", "wait 4", "tap HouseSign", "wait 4", "tap Door_Floor3", "tap Door_Floor3", "wait 4");
        // Floor3's piece shares the type of the one left in Floor2, and its border still has its
        // image.
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        Assert.True(BorderShown("electrical_1_1(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APlacedPieceDroppedOnTheDeleteTool_IsDeleted()
    {
        // The delete tool slides in at the left edge of the screen, halfway up.
        var play = Editing().Do("drag electrical_1_1 to 700 300", "wait 1", "drag electrical_1_1(Clone) to 78 540", "wait 1");
        // The deleted piece is gone from the scene list, and closing saves Floor2 empty.
        Assert.Null(Find("electrical_1_1(Clone)"));
        Assert.Empty(MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.OnGround]);
        play.Do("tap Furniture_Btn", "wait 2");
        Assert.Empty(play.Saved.furnitureDatas[SceneNameType.Floor2]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACoinLockedItem_IsBoughtOnConfirm_AndWithTooFewCoinsShowsThePanelAndSpendsNothing()
    {
        // With 40 coins, tapping bed_1_2 opens the buy panel.
        var play = Editing(coins: 40).Do("tap bed_1_2", "wait 1");
        Assert.NotNull(Find("BuyFurniturePanel/Panel"));
        // A second piece tapped while the panel is open takes the first one's place.
        play.Do("tap electrical_1_3", "wait 1", "tap BuyFurniturePanel/Panel/confim", "wait 2");
        // Confirming spends 20 coins on electrical_1_3 (40 − 20 = 20), removes it from the
        // coin-lock table and unlocks it.
        Assert.Equal(20, play.Saved.coin);
        Assert.DoesNotContain(furnitureType.electrical_1_3, play.Saved.lock_ByCoin_Dic.Keys);
        Assert.Equal(LockType_Furniture.unlock, Item("electrical_1_3").lockType);
        // bed_1_2 still costs 30, more than the 20 left. Its next tap shows CoinNotEnoughPanel
        // instead, and its drag places nothing.
        Assert.Equal(30, play.Saved.lock_ByCoin_Dic[furnitureType.bed_1_2]);
        Assert.Equal("20", MonoSingleton<Banshi_Furniture>.Instance.allCoin_Text.text);

        play.Do("tap bed_1_2", "wait 1");
        Assert.NotNull(Find("CoinNotEnoughPanel/Panel"));
        Assert.Null(Find("BuyFurniturePanel/Panel"));
        play.Do("tap CoinNotEnoughPanel/Panel/confim", "wait 1", "drag bed_1_2 to 700 300", "wait 1");
        Assert.Null(Find("CoinNotEnoughPanel/Panel"));
        Assert.Equal(20, Data.coin);
        Assert.Equal(30, play.Saved.lock_ByCoin_Dic[furnitureType.bed_1_2]);
        Assert.Null(Find("bed_1_2(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APayLockedItem_ShowsTheBuyPanel_StaysLockedUnpaid_AndTheFullVersionBoughtUnlocksIt()
    {
        // toy_1_2 is locked by payment: its tap opens Buy_Panel rather than the coin panel, and
        // the coins are untouched.
        var play = InFloor2(coins: 100).Do("tap Furniture_Btn", "wait 1", "tap toy_1_2", "wait 1");
        Assert.NotNull(Find("Buy_Panel"));
        Assert.Null(Find("BuyFurniturePanel/Panel"));
        // Buy followed by Close, without payment, logs the cancelled message and keeps the lock,
        // so the drag places nothing.
        play.Do("tap Buy_Panel/Buy_Btn", "wait 1", "tap Buy_Panel/Close_Btn", "wait 1", "drag toy_1_2 to 700 300", "wait 1");
        Assert.True(play.Printed("not paid (cancelled)"));
        Assert.Equal(LockType_Furniture.byPay, Item("toy_1_2").lockType);
        Assert.Null(Find("toy_1_2(Clone)"));
        Assert.Equal(100, Data.coin);

        // Once the store's paid flag is true, Buy unlocks the item and the same drag places it on
        // Ground.
        HuaweiStoreNative.SetPaidForTest(true);
        play.Do("tap toy_1_2", "wait 1", "tap Buy_Panel/Buy_Btn", "wait 1", "drag toy_1_2 to 700 300", "wait 1");
        Assert.Equal(LockType_Furniture.unlock, Item("toy_1_2").lockType);
        Assert.Equal("Ground", Parent("toy_1_2(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HelpPages_TurnLeftAndRightWrapping_AndTheMaskOrCloseHidesThem()
    {
        var play = Editing().Do("tap FurnitureHintBtn", "wait 1");
        var hint = MonoSingleton<FurnitureHintPanel>.Instance;
        Assert.True(hint.panel.gameObject.activeSelf);
        Assert.Equal("furnitureHint_0", hint.hintImg.sprite.name);
        // Three pages wrap both ways. Two right taps go from 0 to 2, a third wraps to 0, and a
        // left tap wraps back to 2.
        play.Do("tap rBtn", "tap rBtn");
        Assert.Equal("furnitureHint_2", hint.hintImg.sprite.name);
        play.Do("tap rBtn");
        Assert.Equal("furnitureHint_0", hint.hintImg.sprite.name);
        play.Do("tap lBtn");
        Assert.Equal("furnitureHint_2", hint.hintImg.sprite.name);

        // The mask covers the screen around the panel.
        play.Do("tap 100 100", "wait 1");
        Assert.False(hint.panel.gameObject.activeSelf);
        play.Do("tap FurnitureHintBtn", "wait 1", "tap CloseBtn", "wait 1");
        Assert.False(hint.panel.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFingerTurnsAPiecesPartWithinItsLimits_WithItsUprightChild_AndTheRoomsFanAllTheWay()
    {
        var play = Editing().Do("drag electrical_1_2 to 700 300", "wait 1", "tap Furniture_Btn", "wait 2");
        // After edit mode closes, the placed piece's border is hidden.
        Assert.False(Find("electrical_1_2(Clone)").transform.Find("border(Clone)").gameObject.activeSelf);

        // From right of each pivot to above it: a quarter turn.
        var turn = play.Host.Point("Turn");
        // A 40-pixel arc from the right of Turn's pivot to above it asks for 90 degrees, but Turn
        // stops at 45. Its Upright child keeps world z at 0.
        play.Do($"down {turn.x + 40} {turn.y}", $"move {turn.x} {turn.y + 40}", "up");
        Assert.Equal(45, Find("Turn").transform.localEulerAngles.z, 1);
        Assert.Equal(0, Find("Upright").transform.eulerAngles.z, 1);
        var fan = play.Host.Point("Fan");
        // The same quarter-turn gesture on Fan reaches the full 90 degrees.
        play.Do($"down {fan.x + 60} {fan.y}", $"move {fan.x} {fan.y + 60}", "up");
        Assert.Equal(90, Find("Fan").transform.localEulerAngles.z, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachRoomSavesItsOwnFurniture()
    {
        var play = Editing().Do("drag electrical_1_1 to 700 300", "wait 1", "tap Furniture_Btn", "wait 2");
        // Each door is tapped twice, and edit mode is opened and closed in each room so that
        // room's furniture is saved. Only Floor2's list then holds the piece.
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4", "tap Furniture_Btn", "wait 1", "tap Furniture_Btn", "wait 2");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        play.Do("tap BackDoor", "tap BackDoor", "wait 4", "tap Furniture_Btn", "wait 1", "tap Furniture_Btn", "wait 2");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.Single(play.Saved.furnitureDatas[SceneNameType.Floor2]);
        Assert.Empty(play.Saved.furnitureDatas[SceneNameType.Floor3]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFullRoom_ShowsTheRoomFullPanelInsteadOfTheItems_UntilAPieceIsDeleted()
    {
        // A full room: maxFurnitureCountEachScene carpets under InGround, with x stepped by 0.1
        // through i % 10.
        var full = Enumerable.Range(0, FurnitureGlobal.maxFurnitureCountEachScene).Select(i => new furnitureData
        {
            furnitureType = furnitureType.carpet_1_1,
            siteType = FurnitureSiteType.InGround,
            pos_W = new Vector3(-10 + i % 10 * 0.1f, -3, 0),
            parentPath = "InGround",
            endBounds = new BoundsData { center = new Vector3(-10, -3, 0), size = new Vector3(3, 0.6f, 0) },
        }).ToList();
        var play = InFloor2(floor2: full).Do("tap Furniture_Btn", "wait 1");
        // When the room is full, RoomFull replaces the scroll view and the furniture tab button is
        // disabled.
        Assert.NotNull(Find("RoomFull"));
        Assert.Null(Find("ScrollView"));
        Assert.False(Find("Title_Furnitures").GetComponent<UnityEngine.UI.Button>().interactable);

        // Deleting one carpet on the tool brings the count below the maximum, and the items come
        // back.
        play.Do("drag carpet_1_1(Clone) to 78 540", "wait 1");
        Assert.Null(Find("RoomFull"));
        Assert.NotNull(Find("ScrollView"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheTutorialsFurnitureLesson_LeadsToTheButton_ThePiece_AndTheButtonAgain_ThenEndsTheTutorial()
    {
        // With beginnerLead true, Floor2 opens on the tutorial's furniture lesson: Back is hidden,
        // the lead mask collider is present, and the hand points at Furniture_Btn.
        var play = Play.Returning(data => data.beginnerLead = true).Do("tap HouseSign", "wait 4");
        var hand = MonoSingleton<BeginnerLead>.Instance.hintHand.transform;
        Assert.NotNull(Find("Furnitures"));
        Assert.Null(Find("Back_Btn"));
        Assert.NotNull(Find("FurnitureLeadMaskColl"));
        Assert.Equal(Find("Furniture_Btn").transform.position, hand.position);

        play.Do("tap Furniture_Btn", "wait 2");
        Assert.NotNull(Find("FurnitureLeadMask"));
        // The item list is expected at y −1540 for the guided drag.
        Assert.Equal(-1540, Find("Furnitures").GetComponent<RectTransform>().anchoredPosition.y, 1);
        play.Do("drag electrical_1_1 to 700 300", "wait 1");
        Assert.Equal("Ground", Parent("electrical_1_1(Clone)"));
        // Placing the piece swaps the first mask for FurnitureLeadMask2 and moves the hand back to
        // the button.
        Assert.Null(Find("FurnitureLeadMask"));
        Assert.NotNull(Find("FurnitureLeadMask2"));
        Assert.Equal(Find("Furniture_Btn").transform.position, hand.position);

        play.Do("tap Furniture_Btn", "wait 2");
        // Closing ends the tutorial: beginnerLead and firstInGame are both saved false, Back and
        // Coin show, and the masks are gone.
        Assert.False(play.Saved.beginnerLead);
        Assert.False(play.Saved.firstInGame);
        Assert.NotNull(Find("Back_Btn"));
        Assert.NotNull(Find("Coin"));
        Assert.Null(Find("FurnitureLeadMask2"));
        Assert.Null(Find("FurnitureLeadMaskColl"));
        Assert.Empty(Engine.Exceptions);
    }
}
