/*
 * Checks that the first run writes the default save data, including the coin and pay locks on
 * furniture, and that after Engine.Reset a fresh SaveReadInfo reads the saved values back from the
 * same folder.
 */
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void FirstRunSavesTheDefaultsAndTheFurnitureLocks_AndTheNextStartReadsThemBack()
    {
        string folder = Path.Combine(Path.GetTempPath(), "save-test-" + System.Guid.NewGuid().ToString("N"));
        Engine.Reset();
        // The folder is set after the reset and before SaveReadInfo is first used, so the defaults
        // are written to a fresh, unique folder.
        Device.DataFolder = folder;

        var info = MonoSingleton<SaveReadInfo>.Instance.DataInfo;
        Assert.Equal(3, info.leftChance);
        Assert.True(info.firstInGame);
        Assert.True(info.beginnerLead);
        Assert.Equal(20, info.lock_ByCoin_Dic[furnitureType.electrical_1_3]);
        Assert.Equal(30, info.lock_ByCoin_Dic[furnitureType.bed_1_2]);
        Assert.Contains(furnitureType.toy_1_2, info.lock_ByPay_List);
        Assert.DoesNotContain(furnitureType.electrical_1_1, info.lock_ByCoin_Dic.Keys);

        info.coin = 7;
        info.firstInGame = false;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();

        // Device.DataFolder is not set again, so reading back 7 coins relies on the folder
        // surviving the second reset.
        Engine.Reset();
        var again = MonoSingleton<SaveReadInfo>.Instance.DataInfo;
        Assert.Equal(7, again.coin);
        Assert.False(again.firstInGame);
        Assert.Equal(3, again.lock_ByCoin_Dic.Count);
    }
}
