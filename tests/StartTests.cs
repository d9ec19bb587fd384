/*
 * Tests the first start: agreeing leads to the map with its music and saves the first-run data,
 * refusing ends the game before ads are set up, and a second start with the same folder reads the
 * saved data back.
 */
using StandIn;
using Xunit;

public class StartTests
{
    [Fact]
    public void AgreeAndStart_ShowsTheMapWithItsMusic_AndSavesTheFirstRunData()
    {
        var play = new Play().ToMap();

        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.True(play.Printed("[room] OutClinic"));
        Assert.True(play.Printed("[audio] OutClinic_Bg (loop)"));
        var saved = play.Saved;
        Assert.Equal(3, saved.leftChance);
        Assert.True(saved.firstInGame);
        Assert.True(saved.beginnerLead);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RefusingConsent_EndsTheGame()
    {
        var play = new Play().Do("tap Refuse");

        Assert.True(play.Host.Ended);
        // After a refusal, ads are never initialised.
        Assert.False(play.Printed("[ads] init"));
    }

    [Fact]
    public void ASecondStartWithTheSameData_ReadsItBack()
    {
        var first = new Play().ToMap();
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin = 42;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();

        // The second start reuses the first one's folder, so the 42 coins written by CreateJson
        // must be read back.
        var second = new Play(dataFolder: first.DataFolder).ToMap();

        Assert.Equal(42, MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin);
        // Each start that reaches the map adds one to GetInRoom, so two starts give 2.
        Assert.Equal(2, second.Saved.GetInRoom);
    }
}
