/*
 * End-to-end xUnit tests drive the clinic mini-game and the map through Play by feeding it string
 * commands: tap, drag, down/move/up, and wait in seconds. They then check live objects, printed
 * log lines and saved data. Each test starts from Play.Returning, which can first edit the saved
 * MyDataInfo, and sends input in the order a player would. The step arrays and helpers chain into
 * one full round: walk in, scan, treat red eyes, reward, and back to the desk. Several tests show
 * that input given during an animation is ignored, so the wait lengths matter when a sequence is
 * edited. Every test ends by asserting that the engine recorded no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

public class ClinicTests
{
    /// <summary>
    /// Passes an optional lambda that edits the save data the run starts from; with null the test
    /// gets Play.Returning's own data unchanged.
    /// </summary>
    static Play Returning(Action<MyDataInfo> set = null) => Play.Returning(set);

    /// <summary>
    /// An expression-bodied property, so it is read again on every use and always gives the current
    /// singleton instance, even after a scene change.
    /// </summary>
    static ClinicGameGlobal Clinic => MonoSingleton<ClinicGameGlobal>.Instance;
    /// <summary>
    /// True when GameHost.Find returns an object. Tests pass both plain names and slash paths such
    /// as SickMark/redEyes.
    /// </summary>
    static bool Shown(string name) => GameHost.Find(name) != null;

    /// <summary>Into the clinic, and the patient walked in and ready to be tapped.</summary>
    internal static readonly string[] ToPatient = { "tap Tile_ClinicGame", "wait 11" };

    /// <summary>Tap the patient, watch the scan, Next.</summary>
    internal static readonly string[] Diagnose = { "tap WalkEndPoint", "wait 10", "tap next_Btn", "wait 2" };

    /// <summary>
    /// One eye drop: press the dropper, move onto the eye, hold a second, release, then wait 2.5
    /// seconds. The red-eyes test shows that a drop made during the drop animation is ignored, so
    /// the trailing wait must stay before the next call.
    /// </summary>
    static void Drop(Play play, string eye) => play.Do("down DropEyes", "move " + eye, "wait 1", "up", "wait 2.5");

    /// <summary>Red eyes: two drops in each eye, three counting rounds, the eye patch, the clock.</summary>
    internal static void TreatRedEyes(Play play)
    {
        // Four drops, two per eye. The red-eyes test reaches the same step with the drops in a
        // different order, so the count per eye is what completes it.
        Drop(play, "LEye");
        Drop(play, "LEye");
        Drop(play, "REye");
        Drop(play, "REye");
        // Gives the counting quiz time to show before RightAnswer reads its card.
        play.Do("wait 2");
        // RightAnswer is called inside the loop, so each of the three rounds reads the card
        // showing at that moment; 1.6 seconds lets the next card come up.
        for (int i = 0; i < 3; i++) play.Do("tap " + RightAnswer(), "wait 1.6");
        // The eye patch YanZhao is dragged to its point. The six-second wait lets callers find
        // GameReward(Clone) right after this method returns.
        play.Do("wait 1", "drag YanZhao to YanzhaoPoint", "wait 6");
    }

    /// <summary>The answer button showing the card's count, as the player reads it off the screen.</summary>
    static string RightAnswer()
    {
        // Reads the answer from the game state rather than from the screen, so the tap works
        // whatever count the card shows.
        var eyes = MonoSingleton<RedEyeGlobal>.Instance;
        // Returns the name of the first answer item whose num equals the card's tiAnswer, ready
        // for a tap command. First throws if no item carries that number.
        return eyes.redEye_Answer.redEye_AnswerItems.First(a => a.num == eyes.redEye_Ti.tiAnswer).name;
    }

    /// <summary>The reward: the hands clap, the food goes to the mouth, a balloon is popped, the rest fly off.</summary>
    static void Reward(Play play) => play.Do("wait 5.5", "drag Food to " + Clinic.sickRen + "(Clone)/Mouth", "wait 4", "tap Balloon(Clone)", "wait 16");

    [Fact]
    public void AWholeRound_FromTheMapToTheFrontDeskAgain_PaysTheIllnessAndCountsUpTheGain()
    {
        // The save starts at 10 coins and level 2, with redEyes just unlocked, so this patient's
        // illness is red eyes.
        var play = Returning(d => { d.coin = 10; d.level = 2; d.justUnlockSickType = RenSickType.redEyes; });

        play.Do(ToPatient).Do(Diagnose);
        Assert.True(Shown("redEyes(Clone)"));
        TreatRedEyes(play);
        Assert.True(Shown("GameReward(Clone)"));
        // Food let go away from the mouth goes back to the hand.
        play.Do("wait 5.5", "drag Food to 960 1000", "wait 2");
        // Checked by parent name: after being dropped away from the mouth, the food is a child of
        // Hand again.
        Assert.Equal("Hand", GameHost.Find("Food").transform.parent.name);
        Reward(play);
        // The thanks sound name is built from the patient type: sickRen lower-cased, followed by
        // Thanks_e.
        Assert.True(play.Printed("[audio] " + Clinic.sickRen.ToString().ToLower() + "Thanks_e"));
        Assert.True(play.Printed("[audio] balloon"));
        play.Do("tap next_Btn", "wait 0.5");

        Assert.True(Shown("Clinic(Clone)"));
        // Back at the desk, the old total of 10 shows first. Three seconds later it has counted up
        // to 14, so this round pays 4 coins, and the save holds 14 coins and exp 1.
        Assert.Equal("10", GameHost.Find("AllCoin").GetComponent<UnityEngine.UI.Text>().text);
        play.Do("wait 3");
        Assert.Equal("14", GameHost.Find("AllCoin").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(14, play.Saved.coin);
        Assert.Equal(1, play.Saved.exp);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnUnlockedTile_GoesIntoItsRoom_AndLeavingTheRoomSavesTheThumbnailTheMapShows()
    {
        var play = Returning();

        // A returning player can enter Floor2 straight away, so the tap changes the room instead
        // of opening a lock panel.
        play.Do("tap Tile_Floor2", "wait 3.5");
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        play.Do("tap Back_Btn", "wait 3.5");

        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        // Leaving Floor2 writes its thumbnail as 1.mpng in the data folder.
        string thumb = Path.Combine(play.DataFolder, "1.mpng");
        Assert.True(File.Exists(thumb));
        // Separators are normalized on both sides, and the double slash in the texture name is
        // collapsed, so the path held by the map tile's sprite matches the file.
        Assert.Equal(thumb.Replace('\\', '/'), GameHost.Find("Tile_Floor2/Thumb").GetComponent<UnityEngine.SpriteRenderer>().sprite.texture.name.Replace("//", "/"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACoinLockedTile_WithEnoughCoins_AsksThenSpendsTheCoinsAndOpens()
    {
        var play = Returning(d => d.coin = 150);
        // Two upward drags scroll the map content so that Tile_Floor4 can be tapped.
        play.Do("drag 300 900 to 300 100", "drag 300 900 to 300 100");

        play.Do("tap Tile_Floor4", "wait 0.5");
        Assert.True(Shown("BuyFurniturePanel/Panel"));
        play.Do("tap confim", "wait 1");

        // 150 − 100 = 50, so Floor4 costs 100 coins, and it is recorded in unlockFloorID as 3.
        Assert.Equal(50, play.Saved.coin);
        Assert.Contains(3, play.Saved.unlockFloorID);
        Assert.False(Shown("Tile_Floor4/Lock"));
        play.Do("tap Tile_Floor4", "wait 3");
        Assert.Equal(SceneNameType.Floor4, play.Host.Room);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACoinLockedTile_WithTooFewCoins_SpendsNothing_AndAPayLockedTileShowsTheBuyPanel()
    {
        // 99 coins is one short of the 100 that Floor4 costs in the previous test.
        var play = Returning(d => d.coin = 99);
        play.Do("drag 300 900 to 300 100", "drag 300 900 to 300 100", "drag 300 900 to 300 100");
        // Three drags leave the content at y 760. The test pins this before tapping tiles at their
        // positions.
        Assert.Equal(760f, ((UnityEngine.RectTransform)GameHost.Find("Viewport/Content").transform).anchoredPosition.y);

        play.Do("tap Tile_Floor4", "wait 0.5");
        Assert.True(Shown("CoinNotEnoughPanel/Panel"));
        Assert.True(play.Printed("[audio] wrongNum"));
        play.Do("tap confim", "wait 1");
        Assert.False(Shown("CoinNotEnoughPanel/Panel"));
        // Confirming the not-enough panel only closes it: no coins are spent and the lock stays.
        Assert.Equal(99, play.Saved.coin);
        Assert.True(Shown("Tile_Floor4/Lock"));

        // Floor5 is locked by payment rather than by coins, so its tap opens Buy_Panel and the
        // player stays on the map.
        play.Do("tap Tile_Floor5", "wait 0.5");
        Assert.True(Shown("Buy_Panel"));
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheFrontDesk_ShowsCoinsAndLevel_AndThePatientAnswersATapOnlyOnceItHasArrived()
    {
        // Level 3 with exp 1. The expected fill of 1/4 below means level 3 needs 4 exp.
        var play = Returning(d => { d.coin = 7; d.level = 3; d.exp = 1; });

        play.Do("tap Tile_ClinicGame", "wait 5");
        Assert.Equal("7", GameHost.Find("AllCoin").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("3", GameHost.Find("Level").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1f / 4, GameHost.Find("ExpProgress").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        // After 5 seconds the patient is still walking in, so this tap opens no CheckSick.
        play.Do("tap WalkEndPoint", "wait 1");
        Assert.False(Shown("CheckSick(Clone)"));

        // Five more seconds let the patient arrive. The CoinJar tap only plays clickCoin, and the
        // next tap on the patient starts the scan.
        play.Do("wait 5", "tap CoinJar", "tap WalkEndPoint", "wait 1");
        Assert.True(play.Printed("[audio] clickCoin"));
        Assert.True(Shown("CheckSick(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ExpAtTheLevelsNeed_LevelsUp_WithThePanelAndItsCoins_AndTheNextIllnessComes()
    {
        // Exp 2 at level 2 is enough to level up on entering: the game goes to level 3, resets exp
        // to 0, shows and saves 150 coins, and makes handCi the illness that comes next.
        var play = Returning(d => { d.level = 2; d.exp = 2; });

        play.Do("tap Tile_ClinicGame", "wait 6");
        Assert.Equal("150", GameHost.Find("GetCoin").GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(3, play.Saved.level);
        Assert.Equal(0, play.Saved.exp);
        Assert.Equal(150, play.Saved.coin);
        play.Do("tap ContinueBtn", "wait 8");

        Assert.False(Shown("UpgradePanel/Panel"));
        Assert.Equal(RenSickType.handCi, Clinic.sickType);
        Assert.Equal("3", GameHost.Find("Level").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReachingLevel8_WhichUnlocksNoIllness_StillLevelsUp_AndAPatientComes()
    {
        // Exp 22 at level 7 levels up to 8 and pays 400 coins. Level 8 unlocks no illness, yet
        // after Continue a patient still arrives with an illness other than none.
        var play = Returning(d => { d.level = 7; d.exp = 22; });

        play.Do("tap Tile_ClinicGame", "wait 6");
        Assert.Equal("400", GameHost.Find("GetCoin").GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(8, play.Saved.level);
        Assert.Equal(0, play.Saved.exp);
        play.Do("tap ContinueBtn", "wait 10", "tap WalkEndPoint", "wait 1");

        Assert.True(Shown("CheckSick(Clone)"));
        Assert.NotEqual(RenSickType.none, Clinic.sickType);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheDiagnosis_ScansShowsThePatientsIllness_AndNextStartsItsTreatment()
    {
        var play = Returning(d => d.justUnlockSickType = RenSickType.redEyes);

        // Four seconds into the scan, the CT armature plays dj1 with its sound, the blue light
        // sits right of x −4, and Next is still hidden.
        play.Do(ToPatient).Do("tap WalkEndPoint", "wait 4");
        Assert.True(play.Printed("[armature] CT: dj1"));
        Assert.True(play.Printed("[audio] CT"));
        Assert.False(Shown("next_Btn"));
        Assert.True(GameHost.Find("BlueLight0").transform.localPosition.x > -4);
        // By ten seconds the illness mark shows and the armature has reached dj3.
        play.Do("wait 6");
        Assert.True(Shown("SickMark/redEyes"));
        Assert.True(play.Printed("[armature] CT: dj3"));
        play.Do("tap next_Btn", "wait 1");

        Assert.True(Shown("redEyes(Clone)"));
        Assert.False(Shown("CheckSick(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RedEyes_DropsQuizAndEyePatch_LeadToTheReward_WhileWrongMovesAreIgnored()
    {
        var play = Returning();
        // B1/RedEye in the illness picker chooses red eyes for this patient, just as B1/Cold picks
        // cold in the picker test.
        play.Do(ToPatient).Do("tap B1/RedEye", "wait 7").Do(Diagnose);

        // The dropper let go away from the eyes falls and goes back to the hand.
        play.Do("drag DropEyes to 960 900", "wait 2.5");
        // The dropper returns to Hand after being released away from both eyes.
        Assert.Equal("Hand", GameHost.Find("DropEyes").transform.parent.name);
        Drop(play, "LEye");
        // A drop while the drop animation plays is ignored.
        play.Do("down DropEyes", "move REye", "wait 1", "move 960 1000", "move LEye", "wait 0.7", "up", "wait 2.5");
        // Exactly two drop sounds so far: the first drop and the later release over LEye. Touching
        // REye during the animation made no drop. The three drops that follow bring each eye to
        // two.
        Assert.True(play.Log.Count(l => l == "[audio] oneEyeDrops") == 2);
        Drop(play, "REye");
        Drop(play, "LEye");
        Drop(play, "REye");
        play.Do("wait 2");
        // The first button whose name differs from the right one. Tapping it plays wrongNum
        // without moving the quiz on, so three right answers still finish it.
        var wrong = MonoSingleton<RedEyeGlobal>.Instance.redEye_Answer.redEye_AnswerItems.First(a => a.name != RightAnswer()).name;
        play.Do("tap " + wrong, "wait 0.5");
        Assert.True(play.Printed("[audio] wrongNum"));
        for (int i = 0; i < 3; i++) play.Do("tap " + RightAnswer(), "wait 1.6");
        play.Do("wait 1", "drag YanZhao to YanzhaoPoint", "wait 6");

        Assert.True(Shown("GameReward(Clone)"));
        Assert.True(play.Printed("[audio] redEye_e"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheIllnessPicker_GivesTheNextPatientTheChosenIllness()
    {
        var play = Returning();

        // Cold is chosen in the picker. Seven seconds of walking plus the ten-second scan bring up
        // its mark.
        play.Do(ToPatient).Do("tap B1/Cold", "wait 7", "tap WalkEndPoint", "wait 10");

        Assert.Equal(RenSickType.cold, Clinic.sickType);
        Assert.True(Shown("SickMark/cold"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheBackButton_LeavesTheClinicForTheMap_AndClearsTheRunningGame()
    {
        var play = Returning();
        // Leaves during the scan, so the test can check that the running game is torn down.
        play.Do(ToPatient).Do("tap WalkEndPoint", "wait 1");

        play.Do("tap Back_Btn", "wait 3");

        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        // creatClinicGames is emptied and no CheckSick copy remains among the live objects.
        Assert.Empty(Clinic.creatClinicGames);
        Assert.DoesNotContain(Engine.AllLiveObjects(), go => go.name == "CheckSick(Clone)");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheTutorial_LeadsToTheClinic_GivesRedEyes_HidesBack_AndThenPointsAtTheNextFloorOnly()
    {
        // A fresh Play with no save edits opens the map in the tutorial, with the hint hand on the
        // clinic tile.
        var play = new Play().ToMap();
        Assert.Equal(GameHost.Find("Tile_ClinicGame").transform.position, GameHost.Find("HintHand").transform.position);
        // During the tutorial, tapping another tile keeps the player on the map.
        play.Do("tap Tile_Floor2", "wait 3");
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);

        play.Do(ToPatient);
        // Back is hidden while the tutorial runs the clinic, and the hint hand still shows once
        // treatment begins.
        Assert.False(Shown("Back_Btn"));
        play.Do(Diagnose);
        Assert.True(Shown("redEyes(Clone)"));
        Assert.True(Shown("HintHand"));
        TreatRedEyes(play);
        Reward(play);
        play.Do("tap next_Btn", "wait 3");

        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        // The tutorial round pays nothing: coins stay at 0.
        Assert.Equal(0, play.Saved.coin);
        // Now the clinic tile refuses the tap. The hand moves to the centre of Floor2's collider,
        // and beginnerLead stays true.
        play.Do("tap Tile_ClinicGame", "wait 3");
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.True(Shown("HintHand"));
        Assert.Equal(GameHost.Find("Tile_Floor2").GetComponent<UnityEngine.Collider2D>().bounds.center, GameHost.Find("HintHand").transform.position);
        Assert.True(play.Saved.beginnerLead);
        Assert.Empty(Engine.Exceptions);
    }
}
