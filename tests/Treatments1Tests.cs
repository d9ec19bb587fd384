using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Issue "Treatments 1": upset stomach, thorn in the hand and wound, each played to the reward (red eyes: ClinicTests).</summary>
public class Treatments1Tests
{
    static bool Shown(string name) => GameHost.Find(name) != null;
    static float X(string name) => GameHost.Find(name).transform.position.x;
    static float Alpha(string name) => GameHost.Find(name).GetComponent<SpriteRenderer>().color.a;

    /// <summary>Into the clinic, the illness picked at the front desk (B1), the patient tapped and diagnosed.</summary>
    static Play Picked(string illness) => Play.Returning().Do("tap Tile_ClinicGame", "wait 11", "tap B1/" + illness, "wait 7",
        "tap WalkEndPoint", "wait 10", "tap next_Btn", "wait 2");

    /// <summary>A tool held over each spot in turn for 2 s, then let go.</summary>
    static void Rub(Play play, string tool, params string[] spots)
    {
        play.Do("down " + tool);
        foreach (var spot in spots) play.Do("move " + spot, "wait 2");
        play.Do("up", "wait 2.5");
    }

    [Fact]
    public void UpsetStomach_GermsPushedOutThenSpotsSprayed_FillsTheBarAndLeadsToTheReward()
    {
        // The illness the front desk gives the next patient, as a level-up gives it.
        var play = Play.Returning(d => d.justUnlockSickType = RenSickType.upsetStomach).Do("tap Tile_ClinicGame", "wait 11", "tap WalkEndPoint", "wait 10", "tap next_Btn", "wait 2");
        Assert.True(Shown("upsetStomach(Clone)"));

        // The germ follows the finger into EndColl; the eyes look after it.
        play.Do("down Bacteria0", "move EndColl", "wait 0.5");
        Assert.True(X("LEye") < -0.6f);
        play.Do("wait 2.5", "up");
        Assert.False(Shown("Bacteria0"));
        Assert.False(Shown("Hand"));
        play.Do("drag Bacteria1 to EndColl", "wait 0.5");
        Assert.True(Shown("Bacteria1"));  // let go short of the trigger, it stays in
        foreach (var germ in new[] { "Bacteria1", "Bacteria2" }) play.Do("down " + germ, "move EndColl", "wait 3", "up");
        Assert.Equal(-0.6f, X("LEye"), 2);
        Assert.True(Shown("Progress"));

        play.Do("wait 1");
        Rub(play, "Medic", "Dirty0", "Dirty1");
        Assert.Equal(2f / 3, GameHost.Find("Progress").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
        Rub(play, "Medic", "Dirty2");

        Assert.True(play.Printed("[audio] upsetStomach_e"));
        Assert.True(Shown("GameReward(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HandCi_ThornsTowelMedicineAndPlasters_LeadToTheReward_AndAToolLetGoElsewhereGoesBackToTheHand()
    {
        var play = Picked("HandCi");
        Assert.True(Shown("handCi(Clone)"));

        play.Do("drag Niezi to 960 900", "wait 0.2");
        Assert.NotEqual("Hand", GameHost.Find("Niezi").transform.parent.name);
        play.Do("wait 2.5");
        Assert.Equal("Hand", GameHost.Find("Niezi").transform.parent.name);
        Assert.Equal(7.39f, X("Hand"), 1);  // the tray hand slid back in
        play.Do("drag Niezi to Ci0/NiePoint", "wait 3");
        Assert.True(play.Printed("[audio] baci"));
        Assert.False(Shown("Ci0"));
        Assert.True(Shown("Niezi"));
        play.Do("drag Niezi to Ci1/NiePoint", "wait 3");

        Assert.False(Shown("Niezi"));
        Rub(play, "Towel", "Dirty0", "Dirty1");
        Assert.True(play.Printed("[audio] starEffect"));
        Rub(play, "Medic", "Zhong0", "Zhong1");
        Assert.Equal(0.2f, GameHost.Find("Zhong0").transform.localScale.x, 2);
        play.Do("wait 1", "drag Tie to TiePoint0", "wait 0.5", "drag TieBanshi/Tie(Clone) to TiePoint1", "wait 1");

        Assert.True(play.Printed("[audio] handCi_e"));
        Assert.True(Shown("GameReward(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Wound_LeavesBrushedDirtWipedRedLasered_LeadToTheReward()
    {
        var play = Picked("Wound");
        Assert.True(Shown("wound(Clone)"));

        play.Do("down ShuaZi", "move Yezi0", "move Yezi1", "wait 0.5", "up", "wait 2.5");
        Assert.True(GameHost.Find("Yezi0").transform.position.y < 0);  // fluttering down
        play.Do("down Medic", "move Dirty0", "wait 1");
        Assert.Equal(0.5f, Alpha("Dirty0"), 1);
        Assert.True(Alpha("Qian") > 0);
        play.Do("wait 1", "move Dirty1", "wait 2", "up", "wait 2.5");
        Assert.True(Shown("LaserPen"));
        Rub(play, "LaserPen", "Hong0", "Hong1");

        Assert.True(play.Printed("[audio] wound_e"));
        Assert.True(Shown("GameReward(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }
}
