/*
 * Tests the clinic's rooms by scripted play. Each test starts a returning player with
 * Play.Returning, drives it through Play.Do with text commands such as "tap", "drag", "down",
 * "move", "up" and "wait", and then checks play.Host.Room, the main camera's position, objects
 * found by name and the printed log. Most tests enter Floor2 through InFloor2, which also asserts
 * where the camera starts, so a change to that entry affects nearly all of them. The main camera,
 * the MonoSingleton instances and Engine.Exceptions are shared, and most tests end by asserting
 * that no exception was recorded during play.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomsTests
{
    /// <summary>
    /// Camera.main is read again on every access. Vector3 is a value type, so a stored result such
    /// as leftAt, before or start keeps the position from when it was taken.
    /// </summary>
    static Vector3 Cam => Camera.main.transform.position;
    /// <summary>
    /// Returns null rather than throwing when GameHost.Find finds nothing, which lets Assert.Null
    /// check that an object is absent or hidden.
    /// </summary>
    static Transform Find(string name) => GameHost.Find(name)?.transform;

    /// <summary>From the map into Floor2 by the house sign; the camera starts at the room's left edge.</summary>
    static Play InFloor2()
    {
        // "wait 4" gives the room change time to finish before the room and the camera are
        // checked.
        var play = Play.Returning().Do("tap HouseSign", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        // The camera's centre starts half a screen inside the room's left bound at -14.89, so the
        // whole view lies within the room.
        Assert.Equal(-14.89f + MainScene.HalfWidth, Cam.x, 2);
        return play;
    }

    [Fact]
    public void GoingThroughADoorAndBack_ShowsTheRoomsInTurn_WithTheCameraWhereItWasLeft()
    {
        // Moving the finger left by 200 pixels pans the camera right. leftAt must end up right of
        // -6, the x at which Floor3 is entered, so the later check cannot pass by chance.
        var play = InFloor2().Do("drag 1200 540 to 1000 540", "wait 1");
        float leftAt = Cam.x;
        Assert.True(leftAt > -6);

        // The first tap only opens the door: the room stays Floor2 and the door's Open child
        // appears. The second tap goes through.
        play.Do("tap Door_Floor3", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.NotNull(Find("Door_Floor3/Open"));
        play.Do("tap Door_Floor3", "wait 4");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        Assert.Equal(-6, Cam.x, 2);

        // The back door also needs two taps, one to open it and one to go through. Coming back
        // must restore the remembered leftAt and close Floor2's door again.
        play.Do("tap BackDoor", "tap BackDoor", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.Equal(leftAt, Cam.x, 2);
        Assert.Null(Find("Door_Floor3/Open"));

        play.Do("tap Back_Btn", "wait 4");
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.Equal(0, Cam.x, 2);
        // Changing rooms and going back to the map leaves the three starting chances untouched.
        Assert.Equal(3, MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABackMoveWithoutAnAd_ToANamedRoom_ShowsThatRoom()
    {
        var play = InFloor2();
        // Calls the room load directly with false and a named room, bypassing the back button; the
        // layer stack of visited rooms must be left empty.
        MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync1(SceneNameType.OutClinic, false);
        play.Do("wait 4");
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.Empty(MonoSingleton<DontDestory>.Instance.sceneNameLayer);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DragonBonesDoors_OpenOnTheFirstTap_AndAreClosedAgainWhenTheirRoomIsShownAgain()
    {
        // A DragonBones door reports its opening through the armature log line rather than through
        // an Open child.
        var play = InFloor2().Do("tap DoorDB_Floor3", "wait 0.5");
        Assert.True(play.Printed("[armature] DoorDB_Anim: open"));
        play.Do("tap DoorDB_Floor3", "wait 4", "tap BackDoorDB", "wait 0.5", "tap BackDoorDB", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.True(play.Printed("[armature] BackDoorDB_Anim: open"));
        // After the round trip, Floor2's door animation was last set to "close", so the next visit
        // begins from a closed door.
        Assert.Equal("close", Find("DoorDB_Anim").GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName);

        // The door needs to open again, so the first tap keeps the player in Floor2. In Floor3, a
        // single tap on the freshly closed back door only opens it.
        play.Do("tap DoorDB_Floor3", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        play.Do("tap DoorDB_Floor3", "wait 4");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        Assert.Equal("close", Find("BackDoorDB_Anim").GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName);
        play.Do("tap BackDoorDB", "wait 4");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACharacterDraggedOntoADoor_GoesThroughIt_AndBackIntoThePanel()
    {
        // While the character passes through the door it is parented to the door object.
        var play = InFloor2().Do("tap Open_Btn", "wait 1", "drag tuzi to DragDoor_Floor3");
        Assert.Equal("DragDoor_Floor3", Find("tuzi").parent.name);

        play.Do("wait 4");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        // Once the room has changed, the character is back under the panel's ScrollRange and its
        // isThroughDoor flag is cleared.
        Assert.Equal("ScrollRange", Find("tuzi").parent.name);
        Assert.False(Find("tuzi").GetComponent<Character>().isThroughDoor);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PanningARoom_StopsAtItsEdges_BouncingBack_AndIgnoresATouchOnTheUI()
    {
        // The finger moves 1700 pixels left while it stays down. The camera may overshoot past the
        // right limit, into the range 6.01 to 7, and y stays 0 on this path.
        var play = InFloor2().Do("down 1800 540", "move 100 540");
        Assert.InRange(Cam.x, 6.01f, 7);
        Assert.Equal(0, Cam.y, 2);
        // On release the camera springs back to the right limit, 14.89 minus half the screen
        // width.
        play.Do("up", "wait 0.5");
        Assert.Equal(14.89f - MainScene.HalfWidth, Cam.x, 2);

        play.Do("drag 100 540 to 1800 540", "wait 0.5");
        Assert.Equal(-14.89f + MainScene.HalfWidth, Cam.x, 2);

        // A drag that starts on a UI button must not pan the room, so the camera stays at the left
        // edge.
        play.Do("drag Buy_Btn to 100 540", "wait 0.5");
        Assert.Equal(-14.89f + MainScene.HalfWidth, Cam.x, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCameraPath_GivesTheHeightOfItsNearerEnd_AtAndPastItsEnds()
    {
        // InFloor2 is needed so that the room's MoveCam instance and path exist. -20 and 20 lie
        // past the path's ends and -14.89 lies on one end, and each gives height 0.
        InFloor2();
        foreach (float x in new[] { -20f, -14.89f, 20f })
            Assert.Equal(0, MonoSingleton<MoveCam>.Instance.GetYPosInLine(x));
    }

    [Fact]
    public void HoldingADraggedCharacterAtTheScreenEdge_ScrollsTheRoom()
    {
        // The character is held at x 1880, near the right side of the screen, and kept there
        // through the following wait.
        var play = InFloor2().Do("tap Open_Btn", "wait 1", "down tuzi", "move 960 700", "move 1880 700");
        float before = Cam.x;
        play.Do("wait 1");
        // One second of holding must scroll the camera more than 5 units to the right.
        Assert.True(Cam.x > before + 5);

        // Letting go low on the screen drops the character back into the panel's ScrollRange.
        play.Do("move 960 110", "up", "wait 1");
        Assert.Equal("ScrollRange", Find("tuzi").parent.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheSidePanel_SlidesUpWithTheCamera_ClosesByItself_AndIsHiddenOnTheMap()
    {
        var play = Play.Returning();
        // On the map the side panel's open button is not shown at all.
        Assert.Null(Find("Open_Btn"));

        play.Do("tap HouseSign", "wait 4", "tap Open_Btn", "wait 1");
        // Opening the panel lowers the camera to y -1.3 and slides the panel "Ban" up to local y
        // -427, and the open button hides while the panel is open.
        Assert.Equal(-1.3f, Cam.y, 2);
        Assert.Equal(-427, Find("Ban").localPosition.y, 1);
        Assert.Null(Find("Open_Btn"));

        // With no input for 10 seconds the panel closes by itself. The camera returns to y 0, the
        // panel slides down to -2650 and the open button comes back.
        play.Do("wait 10");
        Assert.Equal(0, Cam.y, 2);
        Assert.NotNull(Find("Open_Btn"));
        Assert.Equal(-2650, Find("Ban").localPosition.y, 1);

        play.Do("tap Open_Btn", "wait 1", "tap Close_Btn", "wait 1");
        Assert.True(play.Printed("[audio] closeBanshi"));
        Assert.Equal(0, Cam.y, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheBigMap_OpensAStoreLinkOnATapNotOnADrag_RecyclesItsTiles_AndGoesBack()
    {
        // A tap on Home in the big map opens a store link. The main camera's z moves to 100 while
        // the big map is shown, and the tile Bg2 starts at x -20.
        var play = InFloor2().Do("tap BigMap_Btn", "wait 0.5", "tap Home");
        Assert.True(play.Printed("[url] market://details?id=com.example.apps.home"));
        Assert.Equal(100, Cam.z);
        Assert.Equal(-20, Find("Bg2").position.x, 2);

        // A drag that starts on Mall moves the big map's camera past x 5 and must not open Mall's
        // link. Bg2 is moved from -20 to 40, 60 units ahead, as its tiles are reused.
        play.Do("drag Mall to 500 540", "wait 1");
        Assert.False(play.Printed("apps.mall"));
        Assert.True(Find("BMCam").position.x > 5);
        Assert.Equal(40, Find("Bg2").position.x, 2);

        // The rating button opens the alert dialog. "Remind Me Later" dismisses it, and back_Btn
        // closes the big map and restores the main camera's x and its z of -10.
        play.Do("tap BM_HaoPing");
        Assert.NotNull(Find("AlertDialog"));
        play.Do("tap Remind Me Later", "tap back_Btn");
        Assert.Null(Find("BigMap"));
        Assert.Equal(-14.89f + MainScene.HalfWidth, Cam.x, 2);
        Assert.Equal(-10, Cam.z);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheBigMapCamera_FollowsTheDraggedMap_AtItsOffsetHeight()
    {
        var play = InFloor2().Do("tap BigMap_Btn", "wait 0.5");
        var cam = Find("BigMapCamera");
        // The offset set by the test takes effect on the next follow, so the camera tracks the
        // map's x at height 1.
        cam.GetComponent<CameTaget>().offset = new Vector3(0, 1, -10);
        play.Do("drag Mall to 500 540", "wait 1");
        Assert.True(cam.position.x > 5);
        Assert.Equal(1, cam.position.y, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DayAndNight_SwitchTheWindowsAndTheLight_AndHoldInTheNextRoom()
    {
        // Tapping the sun turns night on through the static DontDestory.isDay, the window's day
        // and night views swap alpha, and the dark mask rises to 0.3.
        var play = InFloor2().Do("tap Sun", "wait 2.5");
        Assert.False(DontDestory.isDay);
        Assert.Equal(0, Find("Window/DayView").GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Equal(1, Find("Window/NightView").GetComponent<SpriteRenderer>().color.a, 2);
        Assert.NotNull(Find("Window/NightStars"));
        Assert.NotNull(Find("MoonSpr"));
        var dark = Find("DarkMask").GetComponent<Image>();
        Assert.Equal(0.3f, dark.color.a, 2);

        // Switching the lamp off removes its Light child and deepens the mask to 0.35.
        play.Do("tap Lamp", "wait 0.5");
        Assert.Null(Find("Lamp/Light"));
        Assert.Equal(0.35f, dark.color.a, 2);

        // The same Image reference, dark, is read after the room change. Night holds in Floor3,
        // where the mask starts again at 0.3 because that room's lamp is on.
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4");
        Assert.Equal(SceneNameType.Floor3, play.Host.Room);
        Assert.Equal(1, Find("Window/NightView").GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Equal(0.3f, dark.color.a, 2);

        // The ceiling lamp plays its open animation backwards to switch off, and it also deepens
        // the mask to 0.35.
        play.Do("tap CeilingLamp", "wait 0.5");
        Assert.True(play.Printed("[armature] CeilingLamp_Anim: open (backwards)"));
        Assert.Equal(0.35f, dark.color.a, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShakingTheCamera_LastsASecond_AndLeavesItWhereItWas()
    {
        var play = Play.Returning();
        var start = Cam;
        // The shaker's target object, go, is set to the main camera before the instance is fetched
        // and isShake is raised.
        ShakeCamera.go = Camera.main.gameObject;
        var shake = ShakeCamera.GetInstance();
        shake.isShake = true;
        // The shake is still running at 0.5 seconds and has stopped by 1.5 seconds. The camera
        // must be back within 0.001 of where it started.
        play.Do("wait 0.5");
        Assert.True(shake.isShake);
        play.Do("wait 1");
        Assert.False(shake.isShake);
        Assert.Equal(0, Vector3.Distance(start, Cam), 3);
    }

    [Fact]
    public void AModelButtonIn2DSpace_IsClickedByATapOnItsCollider2D()
    {
        var play = Play.Returning();
        var button = B.Go("Button2D", null, 3, -2, -5);
        // The 1 by 1 box collider is what the 2D tap has to hit; without it the tap finds nothing
        // to click.
        button.Box2D(1, 1);
        int clicks = 0;
        button.AddComponent<ModelButton>().MyOnClick.AddListener(() => clicks++);
        // A single tap must raise MyOnClick exactly once.
        play.Do("tap Button2D");
        Assert.Equal(1, clicks);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void IsNullOrEmpty_HoldsForANullOrEmptyCollection_NotForOneWithItems()
    {
        // The cast gives a typed null so the extension method can be resolved. Calling it on null
        // returns true instead of throwing.
        Assert.True(((int[])null).isNullOrEmpty());
        Assert.True(new int[0].isNullOrEmpty());
        Assert.False(new[] { 1 }.isNullOrEmpty());
    }

    [Fact]
    public void OnAWideNotchedPhone_TheMapWidensToTheScreen_AndTheCameraKeepsClearOfTheNotch()
    {
        // The phone is 2160 pixels wide with a 108 pixel notch. 108 divided by 2160 is 0.05, so
        // the camera's viewport starts at x 0.05 and the map's bounds widen to -10 and 10.
        var play = Play.Returning(phone: o => (o.ScreenWidth, o.Notch) = (2160, 108));
        Assert.Equal(-10, Find("OutClinic/Left").position.x, 2);
        Assert.Equal(10, Find("OutClinic/Right").position.x, 2);
        Assert.Equal(0.1f, MonoSingleton<MoveCam>.Instance.smothDis, 2);
        Assert.Equal((0.05f, 1f), (Camera.main.rect.x, Camera.main.rect.width));

        // After the phone turns, the notch is on the other side. The viewport then starts at 0 and
        // is 0.95 wide, again leaving the 0.05 notch clear.
        play.Do("turn", "wait 0.1");
        Assert.Equal((0f, 0.95f), (Camera.main.rect.x, Camera.main.rect.width));
        play.Do("tap HouseSign", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.Empty(Engine.Exceptions);
    }
}
