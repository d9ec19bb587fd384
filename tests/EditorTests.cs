/*
 * Tests for editor helper components in the house rooms. Each test loads a room through
 * DontDestory's fake-async scene load on top of a returning player's map. It then presses
 * on-screen GUI buttons and checks the objects, saved JSON and printed lines the helpers leave
 * behind. A2, A3 and ChangeClothes_Edit are each expected to remove themselves once run.
 */
using System.IO;
using Newtonsoft.Json;
using StandIn;
using UnityEngine;
using Xunit;

public class EditorTests
{
    /// <summary>The map, then a house room loaded as a door loads it.</summary>
    static Play In(SceneNameType room)
    {
        var play = Play.Returning();
        // Loads the room directly rather than through a door tap. The four-second wait lets it
        // finish loading before any command.
        MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(room, true);
        return play.Do("wait 4");
    }

    [Fact]
    public void A2_NamesEachPanelItemAfterItsIndex_AndRemovesItself()
    {
        var play = In(SceneNameType.Floor3).Do("gui 执行", "show Content");

        var content = GameHost.Find("Content");
        // Each panel item is named after its index: child 0 becomes toy_1_1 and child 1 becomes
        // toy_1_2. Both are printed with their positions.
        Assert.Equal(furnitureType.toy_1_1, content.transform.GetChild(0).GetComponent<BanshiItem_Furniture>().furnitureType);
        Assert.Equal(furnitureType.toy_1_2, content.transform.GetChild(1).GetComponent<BanshiItem_Toy>().furnitureType);
        Assert.True(play.Printed("  toy_1_1 @") && play.Printed("  toy_1_2 @"));
        Assert.Null(content.GetComponent<A2>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void A3_WrapsTheSpriteInARootAtItsBottom_WithColliders()
    {
        // A2 draws its button first and takes the first press (then removes itself); the second is A3's.
        var play = In(SceneNameType.Floor3).Do("gui 执行", "gui 执行", "show Obj");

        var root = GameHost.Find("Obj").transform;
        // The root sits at the sprite's bottom, (4, −3), while Sofa keeps (4, −2). The box
        // collider, centred 1 above the root with size 3 by 2, therefore covers the sprite.
        Assert.Equal(new Vector3(4, -3, 0), root.position);
        Assert.NotNull(root.GetComponent<UnityEngine.Rendering.SortingGroup>());
        var box = root.GetComponent<BoxCollider>();
        Assert.Equal(new Vector3(0, 1, 0), box.center);
        Assert.Equal(new Vector3(3, 2, 0.2f), box.size);
        // The first child is the added GroundColl, which carries a 2D box collider.
        Assert.Equal("GroundColl", root.GetChild(0).name);
        Assert.NotNull(root.GetChild(0).GetComponent<BoxCollider2D>());
        Assert.Equal(new Vector3(4, -2, 0), root.Find("Sofa").position);
        Assert.Null(root.Find("Sofa").GetComponent<A3>());
        Assert.True(play.Printed("  Sofa @(4, -2, 0) sprite=sofa"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClothesPositions_AreWrittenAndReadBack_AndDressAFigure()
    {
        var play = In(SceneNameType.Floor2).Do("gui 执行", "show ClothesFigure");

        // The clothes positions are read back from the JSON the helper wrote to the data folder.
        var saved = JsonConvert.DeserializeObject<SerClothesPos>(File.ReadAllText(Path.Combine(play.DataFolder, "ClothesPosData.json")));
        var sailor = saved.AllClothesPos["sailor"];
        // Sailor's CLArm holds a sprite name and an offset, while Cape, which the outfit lacks,
        // keeps an empty sprName.
        Assert.Equal("sailor_larm", sailor[BodyEnum.CLArm].sprName);
        Assert.Equal(new Vector2(-0.5f, 0.2f), sailor[BodyEnum.CLArm].clothesPos);
        Assert.Equal("", sailor[BodyEnum.Cape].sprName);
        Assert.True(play.Printed("换的衣服名字*********sailor"));
        // The figure is dressed with those sprites, and each part is printed at its world
        // position.
        Assert.True(play.Printed("    CLArm @(-12.5, -19.8, 0) sprite=sailor_larm"));
        Assert.True(play.Printed("    CRLeg @(-11.8, -20.8, 0) sprite=sailor_rleg"));
        Assert.Null(GameHost.Find("ClothesFigure").GetComponent<ChangeClothes_Edit>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DebugHelpers_PrintTheDistanceAndParticles_AndFollowTheHeldPointer()
    {
        // While the pointer is held, Debug follows it to the pointer's world point.
        var play = In(SceneNameType.Floor3).Do("down 1200 700", "wait 0.2");
        var debug = GameHost.Find("Debug").transform;
        var held = (Vector2)Camera.main.ScreenToWorldPoint(new Vector3(1200, 700));
        Assert.Equal(held, (Vector2)debug.position);

        play.Do("up", "move 300 300", "wait 0.2");

        // After release and a later move, Debug stays where the pointer was held.
        Assert.Equal(held, (Vector2)debug.position);
        Assert.True(play.Printed("[log] 0.2121"));
        Assert.True(play.Printed("[log] 1000  0   0   0"));
        Assert.Empty(Engine.Exceptions);
    }
}
