/*
 * Plays the game through Play's typed commands, starting from a returning player's save, then
 * checks scene objects found by their transform paths: parents, sprites, faces, rotations and
 * positions. Each test begins with Play.Returning, which resets the engine, writes a save past the
 * tutorial and goes on to the map. In then enters Floor2, or Floor3 when asked, and pans the view.
 * Every helper resolves a name through GameHost.Find, so a missing object gives null from Find but
 * throws from the helpers that read a component or parent. Every test ends by asserting that the
 * engine recorded no exceptions.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class HouseTests
{
    /// <summary>
    /// The null-conditional makes an absent object come back as null rather than throw, which is
    /// what the Assert.Null and Assert.NotNull checks on removed or not-yet-spawned objects rely
    /// on.
    /// </summary>
    static Transform Find(string name) => GameHost.Find(name)?.transform;
    /// <summary>
    /// There is no null guard, so a missing object or a root object with no parent throws a
    /// NullReferenceException instead of failing an assertion.
    /// </summary>
    static string Parent(string name) => Find(name).parent.name;
    /// <summary>
    /// Gives null when the renderer exists but shows no sprite, which is how an emptied hanger or
    /// rack is checked. The object itself must exist.
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;
    /// <summary>
    /// Compared as text against face names such as "shuijiao", "moren", "xiao" and "chi".
    /// </summary>
    static string Face(string chara) => Find(chara).GetComponent<Character>().GetNowFace().ToString();
    /// <summary>
    /// localEulerAngles reports degrees in the range 0 to 360, so a tilt of -20 reads as 340. For
    /// the same reason InRange(5, 355) means turned more than 5 degrees away from rest in either
    /// direction.
    /// </summary>
    static float Z(string name) => Find(name).localEulerAngles.z;
    static SetClothes Clothes(string name) => Find(name).GetComponent<SetClothes>();

    /// <summary>
    /// Compares only x and y of the world position, each within 0.02, and ignores z. For example,
    /// 6.375 passes for an expected 6.37 because the difference is 0.005.
    /// </summary>
    static void At(string name, float x, float y)
    {
        var p = Find(name).position;
        Assert.True(Mathf.Abs(p.x - x) < 0.02f && Mathf.Abs(p.y - y) < 0.02f, $"{name} at {p}, not ({x}, {y})");
    }

    /// <summary>A house room's right-hand half, where the house's things are: Floor2, or Floor3 through the door up.</summary>
    static Play In(SceneNameType room)
    {
        // Returning has already reached the map, so this only enters Floor2 and waits out the room
        // change.
        var play = Play.Returning().Do("tap Tile_Floor2", "wait 4");
        // The door takes two taps. The second Do appends to the same play object, so its return
        // value is not needed here.
        if (room == SceneNameType.Floor3) play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4");
        // After a 1700-pixel swipe from right to left, one second passes so the view settles
        // before any assertion runs.
        return play.Do("down 1800 540", "move 100 540", "up", "wait 1");
    }

    /// <summary>A move of the finger to this far from a thing (in world units), as a held thing's part is that far from the finger.</summary>
    static string Over(string name, float dx, float dy)
    {
        // Projects a point offset from the target into screen pixels. The finger that is already
        // down moves there, which puts the held object's part, not its pivot, over the target.
        var p = Camera.main.WorldToScreenPoint(Find(name).position + new Vector3(dx, dy));
        // Invariant formatting keeps '.' as the decimal separator in the command text, whatever
        // the machine's culture is.
        return FormattableString.Invariant($"move {p.x} {p.y}");
    }

    /// <summary>tuzi out of the panel onto the floor under the finger's x, the panel closed again.</summary>
    static Play TuziOut(Play play, int x) => play.Do("tap Open_Btn", "wait 1", $"drag tuzi to {x} 420", "wait 1", "tap Close_Btn", "wait 1");

    [Fact]
    public void ACharacterOutOfThePanel_SpeaksAndSwingsItsLimbs_SitsOnAChair_AndIsThereAgainWhenTheRoomIsShownAgain()
    {
        // This is checked before anything is touched, so it is the room's state on first display.
        var play = In(SceneNameType.Floor3);
        // mao's place in the room: asleep in the bed the first time the room is shown.
        Assert.Equal("Bed", Parent("mao"));
        Assert.Equal("shuijiao", Face("mao"));

        // The finger stays down, so the sound and the arm swing must happen during the drag
        // itself, before any release.
        play.Do("tap Open_Btn", "wait 1", "down tuzi", "move 1200 420");
        Assert.True(play.Printed("[audio] tuzi"));
        // A z between 5 and 355 means the arm is turned at least 5 degrees away from zero.
        Assert.InRange(Z("tuzi/LArm"), 5, 355);
        play.Do("up", "wait 1", "tap Close_Btn", "wait 1", "drag tuzi to Chair", "wait 1");
        Assert.Equal("Chair", Parent("tuzi"));
        // Precision 1 rounds both values to one decimal before comparing. For example, 339.96
        // rounds to 340.0 and passes.
        Assert.Equal(340, Z("tuzi/LLeg"), 1);

        // Floor2: both are back in the panel, standing and awake.
        play.Do("drag 100 540 to 1800 540", "wait 1", "tap BackDoor", "tap BackDoor", "wait 4");
        // The reverse swipe pans back and the double BackDoor tap leaves Floor3. Leaving sends
        // both characters back to the panel, upright and awake.
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.Equal("ScrollRange", Parent("tuzi"));
        Assert.Equal("ScrollRange", Parent("mao"));
        Assert.Equal(0, Z("tuzi/LLeg"), 1);
        Assert.Equal("moren", Face("mao"));

        // Floor3 is shown again without panning, which is enough because the checks read parents,
        // angles and faces, not screen positions.
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4");
        Assert.Equal("Chair", Parent("tuzi"));
        Assert.Equal(340, Z("tuzi/LLeg"), 1);
        Assert.Equal("Bed", Parent("mao"));
        Assert.Equal("shuijiao", Face("mao"));
        // activeSelf is checked, not just existence, because the particle object can stay in the
        // scene while inactive.
        Assert.True(Find("Bed/Z_Particle").gameObject.activeSelf);
        Assert.False(Find("mao/Body").GetComponent<Collider>().enabled);
        // One item means the re-shown room did not count tuzi a second time when putting it back
        // on the chair.
        Assert.Equal(1, Find("Chair").GetComponent<Chair>().itemCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACharacterDraggedThroughTheDoorDown_ComesOutByTheDoorUp_AndIsMovedOn()
    {
        // tuzi goes straight from the open panel to the door, with no release on the floor first.
        var play = In(SceneNameType.Floor3).Do("tap Open_Btn", "wait 1", "drag tuzi to DragDoor_Floor2", "wait 4");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.Equal("Floor2", Parent("tuzi"));
        // Vector3 equality through Assert.Equal compares components exactly, so tuzi must be
        // placed exactly at ThroughDoorPoint.
        Assert.Equal(Find("ThroughDoorPoint").position, Find("tuzi").position);
        Assert.Null(Find("tuzi/Sit_Banshi"));

        // Both coordinates are compared to two decimals after a 1.5-second wait, which gives the
        // character time to move on after the drop.
        play.Do("drag tuzi to 1300 600", "wait 1.5");
        Assert.Equal(-2.85f, Find("tuzi").position.x, 2);
        Assert.Equal(-4, Find("tuzi").position.y, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACharacterHeldWhileTheRoomIsLeft_IsLetGoInTheRoom_AndIsThereWhenItIsShownAgain()
    {
        // The finger stays down at 1000,420, so tuzi is still held when the room is left.
        var play = TuziOut(In(SceneNameType.Floor3), 1200).Do("down tuzi", "move 1000 420");
        // Another finger taps the door down twice.
        var door = Find("BackDoor").GetComponent<MyCollButton>();
        // Invoking the click handler directly changes rooms without the pointer, so the held drag
        // is not ended.
        door.OnMouseClick.Invoke();
        door.OnMouseClick.Invoke();
        // tuzi is reparented to the room even while the finger still holds it.
        Assert.Equal("Floor3", Parent("tuzi"));

        // The release comes only after the room change. The room is then shown again to check
        // where tuzi was kept.
        play.Do("up", "wait 4", "tap Door_Floor3", "tap Door_Floor3", "wait 4");
        Assert.Equal("Floor3", Parent("tuzi"));
        // Checks the position tuzi lands at after being released while its room was hidden.
        At("tuzi", 6.37f, -4);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClothesOffAHanger_AreWornByTheCharacterTheyAreDroppedOn_WhoseOwnFallToTheFloor_AndAnEmptyHangerGivesNothing()
    {
        var play = In(SceneNameType.Floor3).Do("tap Hanger2", "wait 1");
        // Hanger2 was tapped with nothing on it, so no floor-clothes clone may exist.
        Assert.Null(Find("FloorClothes(Clone)"));

        TuziOut(play, 1200).Do("drag Hanger to tuzi/Body", "wait 0.5");
        Assert.Equal("dress", Clothes("tuzi").clothesName);
        Assert.Equal("dress_body", Sprite("tuzi/Body/CBody"));
        Assert.True(play.Printed("[audio] ChangeClothes"));
        Assert.Equal("xiao", Face("tuzi"));
        // The dress has left the hanger, so both its clothes name and its sprite are null.
        Assert.Null(Clothes("Hanger").clothesName);
        Assert.Null(Sprite("Hanger"));
        // The clone of tuzi's own clothes only shows up after this further wait, landing on Chair,
        // and by then tuzi's face is back to "moren".
        play.Do("wait 1.5");
        Assert.Equal("tuzi_hold", Sprite("FloorClothes(Clone)"));
        Assert.Equal("Chair", Parent("FloorClothes(Clone)"));
        Assert.Equal("moren", Face("tuzi"));

        // Its own clothes hung on the hanger the dress came from.
        play.Do("drag FloorClothes(Clone) to Hanger", "wait 1");
        // Dropping the floor clone on the empty hanger gives it the clothes name "tuzi" and
        // removes the clone.
        Assert.Equal("tuzi", Clothes("Hanger").clothesName);
        Assert.Equal("tuzi_jia", Sprite("Hanger"));
        Assert.Null(Find("FloorClothes(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnOutfitOffARack_HangsOnAnEmptyOne_FallsToTheFloorAwayFromEveryone_AndDressesTheCharacterItIsDroppedOn()
    {
        // The empty rack gives nothing; the full one's outfit goes onto it.
        var play = In(SceneNameType.Floor3).Do("tap Rack2", "wait 1", "drag Rack to Rack2", "wait 1");
        // Tapping the empty Rack2 spawned nothing. The drag that follows moved Rack's coat onto
        // Rack2, arm sprite included.
        Assert.Null(Find("FloorClothes(Clone)"));
        Assert.Equal("coat", Clothes("Rack2").clothesName);
        Assert.Equal("coat_larm", Sprite("Rack2/CLArm"));
        Assert.Null(Clothes("Rack").clothesName);
        Assert.Null(Sprite("Rack/CBody"));

        // Dragging the full Rack2 off to an empty spot lets the coat fall as a floor clone.
        play.Do("drag Rack2 to 1200 300", "wait 2");
        Assert.Equal("coat_hold", Sprite("FloorClothes(Clone)"));
        At("FloorClothes(Clone)", 8.22f, -4);

        // mao asleep in the bed has its body collider off: the outfit is not worn, it falls.
        play.Do("drag FloorClothes(Clone) to Rack", "wait 1", "drag Rack to mao/Body", "wait 2");
        // mao keeps its own clothes name because its body collider is off in bed. The clone still
        // showing "coat_hold" confirms the coat fell instead.
        Assert.Equal("mao", Clothes("mao").clothesName);
        Assert.Equal("coat_hold", Sprite("FloorClothes(Clone)"));

        play.Do("drag FloorClothes(Clone) to Rack", "wait 1");
        // Only after the coat is back on Rack is tuzi brought out and dressed. tuzi's own clothes
        // then drop onto Chair as the clone.
        TuziOut(play, 1200).Do("drag Rack to tuzi/Body", "wait 2");
        Assert.Equal("coat", Clothes("tuzi").clothesName);
        Assert.Equal("coat_body", Sprite("tuzi/Body/CBody"));
        Assert.Equal("coat_larm", Sprite("tuzi/LArm/CLArm"));
        Assert.Null(Sprite("Rack/CBody"));
        Assert.Equal("tuzi_hold", Sprite("FloorClothes(Clone)"));
        Assert.Equal("Chair", Parent("FloorClothes(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FoodInAMouthIsEatenAndComesBack_FoodInAHandIsHeld_AndAFoodTheCharacterRefusesIsNotEaten()
    {
        // tuzi is released at x 1360 this time, near the Floor2 counter.
        var play = TuziOut(In(SceneNameType.Floor2), 1360).Do("drag milk to tuzi/Mouth", "wait 0.5");
        // Exactly one line matches either eat sound, so a single bite plays one sound, whichever
        // of the two was picked.
        Assert.Single(play.Log, l => l == "[audio] eat1" || l == "[audio] eat2");
        Assert.Equal("chi", Face("tuzi"));
        Assert.NotNull(Find("Smoke_Food(Clone)"));
        // The face goes "chi" at 0.5 seconds, "xiao" at 1.5 seconds and "moren" at 3.5 seconds.
        // The milk is then back in place.
        play.Do("wait 1");
        Assert.Equal("xiao", Face("tuzi"));
        play.Do("wait 2");
        Assert.Equal("moren", Face("tuzi"));
        Assert.Equal("Counter", Parent("milk"));
        At("milk", 4.3f, -1.6f);

        // A food dropped on the arm is parented under LArm and marks that hand as holding, rather
        // than being eaten.
        play.Do("drag egg to tuzi/LArm", "wait 1");
        Assert.Equal("LArm", Parent("egg"));
        Assert.True(Find("tuzi").GetComponent<Character>().lArm_Hand.isHold);

        play.Do("drag tomato to tuzi/Mouth", "wait 1");
        // This is the same predicate as the earlier check. Still exactly one match means the
        // tomato added no eat sound.
        Assert.Single(play.Log, l => l == "[audio] eat1" || l == "[audio] eat2");
        // A non-zero scale shows the tomato was not shrunk away.
        Assert.NotEqual(Vector3.zero, Find("tomato").localScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TwoFoodsOfARecipeMakeItsFood_APairWithNoRecipeDoesNot_AndTheTrashOpensItsLidAndTakesOne()
    {
        // The product is parented to Counter. Its x is checked to two decimals, and both
        // ingredients return to their own spots.
        var play = In(SceneNameType.Floor2).Do("drag butter to chocolate", "wait 2.5");
        Assert.True(play.Printed("[audio] compoundFood"));
        Assert.Equal("Counter", Parent("chocolateJuan(Clone)"));
        Assert.Equal(3.65f, Find("chocolateJuan(Clone)").position.x, 2);
        At("butter", 3, -1.6f);
        At("chocolate", 3.65f, -1.6f);

        // egg and butter have no recipe together, so the compound sound count stays at one and
        // both keep their place and scale.
        play.Do("drag egg to butter", "wait 2.5");
        Assert.Single(play.Log, l => l == "[audio] compoundFood");
        At("egg", 3, -1.6f);
        Assert.Equal(Vector3.one, Find("butter").localScale);

        // After holding milk over the trash for 0.3 seconds, the lid's local y is 0.3. After the
        // release and drop it is back to 0.
        play.Do("down milk", "move Trash", "wait 0.3");
        Assert.Equal(0.3f, Find("Trash/Gaizi").localPosition.y, 2);
        play.Do("up", "wait 2.5");
        Assert.True(play.Printed("[audio] PutInTrash"));
        Assert.Equal(0, Find("Trash/Gaizi").localPosition.y, 2);
        // The milk thrown away reappears at its counter spot.
        At("milk", 4.3f, -1.6f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFullCupIsDrunk_TheKettleAndTheWaterMachineFillEmptyCups_TheTapRunsAndStops_AndTippedJugsPour()
    {
        // The cup drinks while passing over the mouth during the drag. It is released elsewhere,
        // at 1000,420.
        var play = TuziOut(In(SceneNameType.Floor2), 1360).Do("down Cup", "move tuzi/Mouth", "move 1000 420", "up", "wait 1");
        Assert.Single(play.Log, l => l == "[audio] eat1" || l == "[audio] eat2");
        Assert.True(Find("Cup").GetComponent<Cup>().isEmpty);
        Assert.Null(Find("Cup/water"));

        // The kettle held with its spout over the empty cup on the counter.
        play.Do("down Kettle", Over("Cup2", -0.84f, 0.52f), "wait 1.5");
        // The offset places the kettle's spout, not its pivot, over Cup2. The cup fills while the
        // kettle is still held.
        Assert.True(play.Printed("[audio] addCoffee"));
        Assert.NotNull(Find("Cup2/water"));
        Assert.False(Find("Cup2").GetComponent<Cup>().isEmpty);
        // The kettle is released before the emptied Cup is dragged to the water machine, which
        // fills it.
        play.Do("up", "drag Cup to WaterMechine", "wait 1.5");
        Assert.Equal("WaterMechine", Parent("Cup"));
        Assert.NotNull(Find("Cup/water"));

        // Tap is a toggle: the first tap starts the water and pool, and the second shrinks both
        // back to 0.
        play.Do("tap Tap", "wait 3");
        Assert.True(play.Printed("[audio] waterPool (loop)"));
        // Comparing a tuple checks both scales in one exact assertion.
        Assert.Equal((1f, 1f), (Find("Tap/Water").localScale.y, Find("Tap/Pool").localScale.x));
        play.Do("tap Tap", "wait 2.5");
        Assert.Equal((0f, 0f), (Find("Tap/Water").localScale.y, Find("Tap/Pool").localScale.x));

        // The jug tips while held, its spout over the filled cup; the bottle over tuzi's mouth.
        play.Do("down Jug", Over("Cup2", -0.72f, 0.28f), "wait 1.2");
        // The jug tilts its Pour child to 45 degrees while held over Cup2, and a Stream appears.
        // The logged line names Cup2's BoxCollider.
        Assert.True(play.Printed("[audio] dropWater"));
        Assert.Equal(45, Z("Jug/Pour"), 1);
        Assert.NotNull(Find("Jug/Pour/Stream"));
        Assert.True(play.Printed("[log] Cup2 (BoxCollider)加肥料"));
        // The jug is released and given a second before the bottle is tried over tuzi's mouth.
        play.Do("up", "wait 1", "down Bottle", Over("tuzi/Mouth", 0.36f, -0.68f), "wait 1.2");
        Assert.Equal(45, Z("Bottle/Teat"), 1);
        Assert.True(play.Printed("[log] Mouth (BoxCollider)加肥料"));
        play.Do("up", "wait 1");
        // Once the bottle is released its Teat goes back to 0 degrees.
        Assert.Equal(0, Z("Bottle/Teat"), 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AThingGoesIntoTheContainerWhoseTitleTakesIt_AFullOnePushesOutItsOldest_ElseItFallsToTheGround()
    {
        var play = In(SceneNameType.Floor2).Do("drag egg to Plate", "wait 1");
        // The Plate takes one item. When butter arrives, the egg already on it goes back to
        // Counter, and the count stays at 1.
        Assert.Equal("Plate", Parent("egg"));
        play.Do("drag butter to Plate", "wait 1");
        Assert.Equal("Plate", Parent("butter"));
        Assert.Equal("Counter", Parent("egg"));
        Assert.Equal(1, Find("Plate").GetComponent<Vessel_PRS>().itemCount);

        // Dropping butter away from any container puts it on the Floor2 root, and the Plate's
        // count drops to 0.
        play.Do("drag butter to 1360 600", "wait 2");
        Assert.Equal("Floor2", Parent("butter"));
        At("butter", 9.7f, -4);
        Assert.Equal(0, Find("Plate").GetComponent<Vessel_PRS>().itemCount);

        // On a piece of furniture the player placed, a thing lands at its foot, on the room's floor.
        play.Do("tap Furniture_Btn", "wait 1", "tap Title_Furnitures", "wait 1", "drag electrical_1_1 to 1300 250", "wait 1",
            "tap Furniture_Btn", "wait 2", "drag egg to 1315 500", "wait 2");
        // The egg is dropped over the placed furniture and ends up under Ground at the expected
        // spot.
        Assert.Equal("Ground", Parent("egg"));
        At("egg", 9.29f, -3.79f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WhileFurnitureIsEdited_AFoodOrCupDraggedToTheDeleteToolIsDeleted()
    {
        // Holding the tomato for 0.5 seconds while editing furniture brings FurnitureDel to x
        // -2.17.
        var play = In(SceneNameType.Floor2).Do("tap Furniture_Btn", "wait 1", "down tomato", "wait 0.5");
        Assert.Equal(-2.17f, Find("FurnitureDel").position.x, 2);
        // Each object is released over the delete tool. milk is never dragged, and it must
        // survive.
        play.Do("move FurnitureDel", "up", "wait 1", "down Cup2", "wait 0.5", "move FurnitureDel", "up", "wait 1");
        Assert.Null(Find("tomato"));
        Assert.Null(Find("Cup2"));
        Assert.NotNull(Find("milk"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BoxesAndDrawersOpenAndClose_TheCupboardShowsItsTeddyOnlyOpen_TheShowerRunsAndStops_AndTheQuiltOpens()
    {
        var play = In(SceneNameType.Floor2).Do("tap ToyBox");
        // Any audio line starting with "openBox" is accepted.
        Assert.Contains(play.Log, l => l.StartsWith("[audio] openBox"));
        Assert.NotNull(Find("ToyBox/Opened"));
        // The second ToyBox tap closes it again before the Cabinet drawer is opened.
        play.Do("tap ToyBox", "tap Cabinet", "wait 0.5");
        Assert.Null(Find("ToyBox/Opened"));
        Assert.True(play.Printed("[audio] openChouTi"));
        // Exact Vector3 equality, so the open drawer must sit exactly at z -0.3.
        Assert.Equal(new Vector3(0, 0, -0.3f), Find("Cabinet/Drawer").localPosition);
        play.Do("tap Cabinet", "wait 0.5");
        Assert.True(play.Printed("[audio] closeChouTi"));
        Assert.Equal(0.2f, Find("Cabinet/Drawer").localPosition.y, 2);

        // Enters Floor3 and pans inline. Teddy is then dragged while the cupboard is shut, and it
        // stays on CupboardShelf.
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4", "down 1800 540", "move 100 540", "up", "wait 1", "drag Teddy to 1200 300");
        Assert.Equal("CupboardShelf", Parent("Teddy"));
        // After the view is panned again and the cupboard opened, the same drag moves Teddy out to
        // the Floor3 root.
        play.Do("down 1800 540", "move 100 540", "up", "wait 1", "tap Cupboard", "drag Teddy to 1200 300", "wait 1");
        Assert.Equal("Floor3", Parent("Teddy"));
        play.Do("tap Cupboard");
        Assert.NotNull(Find("Cupboard/Closed"));

        // Shower is a toggle: Waterdrops exist only between the two taps.
        play.Do("tap Shower");
        Assert.True(play.Printed("[audio] huasa (loop)"));
        Assert.NotNull(Find("BathTub/Waterdrops"));
        play.Do("tap Shower");
        Assert.Null(Find("BathTub/Waterdrops"));

        // The bed's foot, clear of mao asleep in it.
        play.Do("tap 971 151", "wait 0.6");
        // The tap lands on the quilt without touching mao, and the quilt's scale is compared
        // exactly.
        Assert.Equal(new Vector3(1, 0.3f, 1), Find("Bed/Quilt").localScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFullBedPushesOutItsSleeper_TheToiletLidIsShutWhileSomeoneSits_AndBothAreUndoneWhenTheyGoBackInThePanel()
    {
        // Putting tuzi in the occupied bed puts mao out onto the Floor3 root, awake.
        var play = TuziOut(In(SceneNameType.Floor3), 1200).Do("drag tuzi to Bed", "wait 2");
        Assert.Equal("Bed", Parent("tuzi"));
        Assert.Equal("shuijiao", Face("tuzi"));
        Assert.NotNull(Find("Bed/Z_Particle"));
        Assert.False(Find("tuzi/Body").GetComponent<Collider>().enabled);
        Assert.Equal("Floor3", Parent("mao"));
        Assert.Equal("moren", Face("mao"));

        play.Do("drag mao to Toilet/Seat", "wait 1");
        Assert.Equal("Seat", Parent("mao"));
        var lid = Find("Toilet").GetComponent<OpenCloseShelf>();
        // The lid's world point is converted to pixels because the tap command takes screen
        // coordinates.
        var lidAt = Camera.main.WorldToScreenPoint(new Vector3(2.5f, -1.9f));
        play.Do($"tap {lidAt.x} {lidAt.y}");
        // The lid stays shut because mao is on the seat.
        Assert.False(lid.isOpened);

        // The particle object is found now and kept, so its activeSelf can still be read after the
        // rooms change.
        var zzz = Find("Bed/Z_Particle").gameObject;
        play.Do("drag 100 540 to 1800 540", "wait 1", "tap BackDoor", "tap BackDoor", "wait 4");
        Assert.Equal("ScrollRange", Parent("tuzi"));
        Assert.Equal("ScrollRange", Parent("mao"));
        Assert.False(zzz.activeSelf);
        Assert.True(Find("tuzi/Body").GetComponent<Collider>().enabled);
        // Sending everyone back to the panel turns the collider back on and makes the lid
        // clickable again.
        Assert.True(lid.canClick);

        // Back in Floor3 each is in its place as it was, and taking it out undoes it again.
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4", "down 1800 540", "move 100 540", "up", "wait 1");
        // Floor3 restores tuzi asleep and mao on the seat, so the lid is locked again until mao is
        // dragged away.
        Assert.Equal("shuijiao", Face("tuzi"));
        Assert.False(lid.canClick);
        play.Do("drag mao to 1200 420", "wait 1");
        Assert.True(lid.canClick);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheSwingTiltsItsRider_TheBellCallsThePanel_TheStickerFollowsTheFinger_TheBasketHandsOutABall_AndMaoBlinks()
    {
        var play = TuziOut(In(SceneNameType.Floor3), 1200).Do("drag tuzi to Swing", "wait 1");
        Assert.Equal("Swing", Parent("tuzi"));
        // On the swing the rider turns to z 338 and its left arm to 280, each compared to one
        // decimal.
        Assert.Equal(338, Z("tuzi"), 1);
        Assert.Equal(280, Z("tuzi/LArm"), 1);

        play.Do("drag BallBasket to 1200 300", "wait 2");
        // The ball spawned from the basket lands at the same spot as the coat from Rack2 earlier.
        At("Ball(Clone)", 8.22f, -4);

        // The room pans under the finger too.
        play.Do("drag Sticker to 800 800");
        // The room pans during the drag, so only y is exact. x is only checked to lie between 4
        // and 5.
        Assert.Equal(2.41f, Find("Sticker").position.y, 2);
        Assert.InRange(Find("Sticker").position.x, 4, 5);

        play.Do("tap Bell", "wait 1");
        Assert.True(play.Printed("[audio] openBanshi"));
        // Open_Btn is gone once the bell has brought up the panel.
        Assert.Null(Find("Open_Btn"));

        bool closed = false;
        // Polls up to 60 steps of 0.1 seconds, about 6 seconds, for a blink. Do returns the same
        // Play and never null, so the comparison only lets the wait run inside the loop condition.
        for (int i = 0; i < 60 && !closed; i++) closed = play.Do("wait 0.1") != null && Sprite("mao/Head/Eye") == "mao_eye_closed";
        Assert.True(closed);
        // 0.3 seconds after the blink is seen, the eye must be open again.
        play.Do("wait 0.3");
        Assert.Equal("mao_eye", Sprite("mao/Head/Eye"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheBell_RingsThoughOtherSpriteButtonsAreHigherElsewhere_OrGone()
    {
        // Only Floor2 is entered, so objects can be added to Floor3 before it is shown.
        var play = Play.Returning().Do("tap Tile_Floor2", "wait 4");
        var room = MonoSingleton<MyGlobal>.Instance.allSceneObj[SceneNameType.Floor3].transform;
        // Adds Gong and Drum under Floor3 at x 9 and 13, y 2.9, each with a SpriteButton.
        foreach (var (name, x) in new[] { ("Gong", 9f), ("Drum", 13f) })
            B.Go(name, room, x, 2.9f).AddComponent<SpriteButton>().gameObject.Sprite(name, 0.5f, 0.5f, 10);
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 4", "down 1800 540", "move 100 540", "up", "wait 1");
        // Drum is destroyed after the room is shown, so the bell competes with one remaining extra
        // button and one destroyed one.
        UnityEngine.Object.Destroy(Find("Drum").gameObject);

        // Unity's Destroy takes effect at the end of the frame, so a short wait comes before the
        // bell tap.
        play.Do("wait 0.1", "tap Bell", "wait 1");
        Assert.True(play.Printed("[audio] openBanshi"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ToiletPaperComesOutTenSheetsAtMost_AndOneMoreForEachThrownAway()
    {
        var play = In(SceneNameType.Floor2);
        // Each pass pulls the current sheet off ToiletPaper and drops it. After ten passes the
        // holder is empty.
        for (int i = 0; i < 10; i++) play.Do("drag ToiletPaper/PaperSheet(Clone) to 1370 270", "wait 0.6");
        Assert.Equal(0, Find("ToiletPaper").childCount);
        // All ten sheets lie on the Floor2 root. This count does not filter on activeSelf.
        Assert.Equal(10, Find("Floor2").Cast<Transform>().Count(t => t.name == "PaperSheet(Clone)"));

        play.Do("drag PaperSheet(Clone) to Trash", "wait 2");
        Assert.True(play.Printed("[audio] PutInTrash"));
        // Throwing one sheet away adds exactly one new sheet to the holder.
        Assert.Equal(1, Find("ToiletPaper").childCount);
        // Only active sheets are counted here, so the thrown sheet no longer counts among the
        // nine.
        Assert.Equal(9, Find("Floor2").Cast<Transform>().Count(t => t.name == "PaperSheet(Clone)" && t.gameObject.activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AHatOnAHeadIsWorn_InTheLookAndColliderOfAWornHat()
    {
        var play = TuziOut(In(SceneNameType.Floor3), 1200).Do("drag Hat to tuzi/Head", "wait 1");
        Assert.Equal("Head", Parent("Hat"));
        // A worn hat shows its Head child's renderer and hides its own.
        Assert.True(Find("Hat/Head").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Find("Hat").GetComponent<SpriteRenderer>().enabled);
        var colliders = Find("Hat").GetComponents<BoxCollider>();
        // The two colliders are read in GetComponents order. Only the second is enabled while the
        // hat is worn.
        Assert.Equal((false, true), (colliders[0].enabled, colliders[1].enabled));
        Assert.Empty(Engine.Exceptions);
    }
}

