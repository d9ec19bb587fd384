using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Treatments 2 (acne, lice, ear, cold): each picked with B1 at the front desk, diagnosed, and played by drags to the reward.</summary>
public class Treatments2Tests
{
    static bool Shown(string name) => GameHost.Find(name) != null;

    /// <summary>A returning player in the clinic picks the illness, taps the patient when it has walked in, and Next after the scan.</summary>
    static Play ToTreatment(string pick, string illness)
    {
        var play = Play.Returning().Do("tap Tile_ClinicGame", "wait 11", "tap B1/" + pick, "wait 7", "tap WalkEndPoint", "wait 10", "tap next_Btn", "wait 2");
        Assert.True(Shown(illness + "(Clone)"));
        return play;
    }

    /// <summary>Holds the tool over each spot in turn long enough to rub it away, then lets go.</summary>
    static void Rub(Play play, string tool, params string[] spots)
    {
        play.Do("down " + tool);
        foreach (var spot in spots) play.Do("move " + spot, "wait 1.7");
        play.Do("up", "wait 4");
    }

    static void Rewarded(Play play, string voice)
    {
        Assert.True(play.Printed("[audio] " + voice));
        Assert.True(Shown("GameReward(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Acne_PimplesCreamMaskAndCucumbers_LeadToTheReward()
    {
        var play = ToTreatment("DouDou", "acne");

        play.Do("down DouTool", "move Dou1", "move Dou2", "move Dou3", "up", "wait 4");
        Assert.Equal(3, play.Log.Count(l => l == "[audio] doudou"));
        Assert.False(Shown("Baidoudou"));
        Rub(play, "Gao", "Dou1", "Dou2", "Dou3");
        Assert.False(Shown("Doudou/Dou1") || Shown("Doudou/Dou2") || Shown("Doudou/Dou3"));
        play.Do("down FaceMaskPen", "move faceMask", "wait 2.5", "up", "wait 4");
        Assert.True(GameHost.Find("faceMask").GetComponent<SpriteRenderer>().color.a >= 1);
        play.Do("drag YanTie to yanTie_L", "drag YanTie to yanTie_R");
        Assert.NotNull(GameHost.Find("yanTie_L").GetComponentInChildren<Acne_HuangGua>());
        Assert.NotNull(GameHost.Find("yanTie_R").GetComponentInChildren<Acne_HuangGua>());
        play.Do("wait 7");

        Assert.True(play.Printed("[audio] clock"));
        Rewarded(play, "acne_e");
    }

    [Fact]
    public void Lice_SprayTowelOintmentAndTwoPerfumes_LeadToTheReward_WhileAPerfumeLetGoAfterOneReturns()
    {
        var play = ToTreatment("ShiZi", "louse");

        play.Do("down BugKiller", "move LouseRange", "wait 1.5", "up", "wait 4");
        Assert.False(Shown("Louse1") || Shown("Louse2") || Shown("Louse3"));
        Rub(play, "Towel", "Dirty1", "Dirty2");
        Rub(play, "Medic", "Zhong1", "Zhong2");
        play.Do("down Perfume", "move PiFu", "wait 1", "up", "wait 3");
        Assert.Equal(1, play.Log.Count(l => l == "[audio] perfume"));
        Assert.Equal("Hand", GameHost.Find("Perfume").transform.parent.name);
        Assert.True(Shown("louse(Clone)"));
        play.Do("down Perfume", "move PiFu", "wait 1", "up", "wait 1");

        Assert.Equal(2, play.Log.Count(l => l == "[audio] perfume"));
        Rewarded(play, "louse_e");
    }

    [Fact]
    public void Ear_CutPullSwabSuckAndSpray_LeadToTheReward()
    {
        var play = ToTreatment("Ear", "ear");

        play.Do("drag Scissor to BengDai", "wait 7");
        Assert.Equal(4, play.Log.Count(l => l == "[audio] scissor"));
        Assert.Equal(0f, GameHost.Find("BengDai").GetComponent<SpriteRenderer>().color.a);
        // The tweezers hold on to each growth until it is pulled out, then go on to the next.
        play.Do("down NieZi", "move MoGu2", "wait 1.5", "move MoGu1", "wait 1.5", "up", "wait 4");
        Assert.False(Shown("MoGu1") || Shown("MoGu2"));
        Rub(play, "MianQian", "ErShi1", "ErShi2");
        play.Do("down InhaleWater", "move EarWater", "wait 2.3", "up", "wait 4");
        Assert.False(Shown("EarWater"));
        Assert.Equal(3, play.Log.Count(l => l == "[audio] starEffect"));
        play.Do("down Medic", "move Red", "wait 2", "up", "wait 1");

        Rewarded(play, "ear_e");
    }

    [Fact]
    public void Cold_ThermometerTowelIceTissueGermsMedicineAndWater_LeadToTheReward_AsTheReadingFalls()
    {
        var play = ToTreatment("Cold", "cold");

        play.Do("drag TiWenJi_Drag to TiWenJi", "wait 4");
        var reading = GameHost.Find("TiWenJi_Show/temperature").GetComponent<SpriteRenderer>();
        Assert.Equal(2.5f, reading.size.y);
        // The towel held on after the sweat is gone is put back on the hand as the ice bag's step comes.
        play.Do("down Towel", "move eTou", "wait 5");
        Assert.Equal("Hand", MonoSingleton<ColdGlobal>.Instance.towel.transform.parent.name);
        play.Do("up", "wait 2");
        play.Do("drag IceBag to eTou", "wait 5.5", "drag PaperTowel to bizi", "wait 3");
        Assert.True(play.Printed("[audio] biti"));
        play.Do("down GermKiller", "move Germ1", "wait 1.2", "move Germ2", "wait 1.2", "move Germ3", "wait 1.2", "up", "wait 3");
        Assert.False(Shown("KillGermGame"));
        play.Do("drag Medic to medic", "wait 3");
        Assert.Equal(2.5f - 5 * 0.335f, reading.size.y, 3);
        play.Do("drag Water to water", "wait 5");

        Rewarded(play, "cold_e");
    }
}
