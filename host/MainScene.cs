/*
 * Builds the Main scene in a fixed order: the camera with its masks and canvas, a disabled
 * reference camera, and the global object with its components. Then come the Loading root, the
 * four room roots made by Room, and the MyUI and Game canvases with their panels. Build sets the
 * static Camera, Global and UICanvas before the part builders run last, so those builders can read
 * them. ToysPart, for one, reads both Camera and UICanvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The "Main" scene: the camera and its masks, the globals, one root object per room (named by
/// its SceneNameType, Loading among them), the UI canvas and the panels. Each room's content is
/// built by its own file.
/// </summary>
public static class MainScene
{
    /// <summary>Half the camera's width in world units at orthographic size 5 on a 16:9 screen.</summary>
    public const float HalfWidth = 5f * 16f / 9f;

    public static Camera Camera;
    public static MyGlobal Global;
    /// <summary>
    /// This must be assigned before ToysPart.Build runs, because ToysPart looks up the side panel's
    /// scroll range under it.
    /// </summary>
    public static Transform UICanvas;

    public static void Build()
    {
        var camGo = B.Go("Main Camera", null, 0, 0, -10);
        camGo.tag = "MainCamera";
        Camera = camGo.AddComponent<Camera>();
        camGo.AddComponent<AudioListener>();
        // The width is 2 * HalfWidth, about 17.78 units, and the height is 10, so it spans the
        // view HalfWidth describes. At z 20 it sits behind the rooms.
        B.Go("MainWeather", camGo.transform, 0, 0, 20).Sprite("weather", 2 * HalfWidth, 10);
        B.Go("ColliderMask", camGo.transform, 0, 0, 1, active: false).Box(2 * HalfWidth, 10);
        B.Go("LoadingMask", camGo.transform, 0, 0, 1, active: false).Box(2 * HalfWidth, 10);
        var camCanvas = B.Canvas("CamCanvas", camGo.transform, 10, Camera);
        B.UI("DarkMask", camCanvas.transform, 0, 0, 1920, 1080, active: false);

        // It is disabled so it never renders; it is only handed to MyGlobal.referenceCamera.
        var refCam = B.Go("ReferenceCamera", null, 0, 0, -10).AddComponent<Camera>();
        refCam.enabled = false;

        var globalGo = B.Go("MyGlobal");
        Global = globalGo.AddComponent<MyGlobal>();
        Global.referenceCamera = refCam;
        Global.hideBackBtnScenes = new List<SceneNameType> { SceneNameType.OutClinic };
        Global.hideBanshiScenes = new List<SceneNameType> { SceneNameType.OutClinic, SceneNameType.ClinicGame };
        globalGo.AddComponent<Main>();
        globalGo.AddComponent<SceneProperty>();
        globalGo.AddComponent<MoveCam>();
        globalGo.AddComponent<TouchFrame>();

        var loading = B.Go("Loading", null, active: false);
        loading.AddComponent<Loading>();
        var loadingCanvas = B.Canvas("LoadingCanvas", loading.transform, 50);
        B.UI("LoadingBg", loadingCanvas.transform, 0, 0, 1920, 1080);

        // OutClinic is the only room built active. Floor2 and Floor3 get 6 extra units on each
        // side, so they span about 29.78 units instead of 17.78.
        var outClinic = Room(SceneNameType.OutClinic, -HalfWidth, HalfWidth, true);
        var clinicGame = Room(SceneNameType.ClinicGame, -HalfWidth, HalfWidth, false);
        var floor2 = Room(SceneNameType.Floor2, -HalfWidth - 6, HalfWidth + 6, false);
        var floor3 = Room(SceneNameType.Floor3, -HalfWidth - 6, HalfWidth + 6, false);
        // The Loading root comes first, ahead of the four rooms.
        Global.sceneObj = new[] { loading, outClinic, clinicGame, floor2, floor3 };

        var ui = B.Canvas("MyUI", camGo.transform, 10, Camera);
        UICanvas = ui.transform;
        ui.gameObject.AddComponent<MyUI>();
        var back = B.Button("Back_Btn", ui.transform, -860, 440);
        back.gameObject.AddComponent<Back_Btn>().backSceneName = SceneNameType.Start;
        B.Button("Buy_Btn", ui.transform, 860, 440).gameObject.AddComponent<Buy_Btn>();

        var game = B.Canvas("Game", null, 20);
        game.gameObject.AddComponent<Game>();
        B.UI("Mask", game.transform, 0, 0, 1920, 1080, active: false);
        var buyPanel = B.UI("Buy_Panel", game.transform, 0, 0, 1200, 800, active: false);
        buyPanel.AddComponent<Game_Buy>();
        B.Button("Buy_Btn", buyPanel.transform, 200, -250);
        B.Button("Close_Btn", buyPanel.transform, 540, 340);
        B.Button("Resetbuy_Btn", buyPanel.transform, -200, -250);
        B.UI("Unlock_Panel", game.transform, 0, 0, 1200, 800, active: false);
        B.UI("Lock_Panel", game.transform, 0, 0, 1200, 800, active: false);

        B.Go("EventSystem").AddComponent<EventSystem>();

        // Each part of the game adds what its rooms and panels hold.
        RoomsPart.Build(outClinic, clinicGame, floor2, floor3);
        ClinicPart.Build(outClinic, clinicGame);
        FurniturePart.Build(floor2, floor3);
        HousePart.Build(floor2, floor3);
        ShopPart.Build(game.transform);
        // ToysPart looks up the path BanShi/Ban/RenWu/ScrollRange under UICanvas, so it must stay
        // after whichever builder adds that path.
        ToysPart.Build(floor2, floor3);
        EditorPart.Build(floor2, floor3);
    }

    /// <summary>A room: its root named by the scene type, the Left and Right edges and the camera's path between them.</summary>
    public static GameObject Room(SceneNameType type, float left, float right, bool active)
    {
        var room = B.Go(type.ToString(), null, active: active);
        B.Go("Left", room.transform, left, 0);
        // Right sits at y -5 while Left sits at y 0. The camera path points P0 and P1 both stay at
        // y 0.
        B.Go("Right", room.transform, right, -5);
        var path = B.Go("CamPath", room.transform);
        B.Go("P0", path.transform, left, 0);
        B.Go("P1", path.transform, right, 0);
        // The background is centred between the edges and is right - left wide. For Floor2 the
        // centre is 0, the width is about 29.78, and the sprite name is "Floor2_bg".
        B.Go("Bg", room.transform, (left + right) / 2, 0, 10).Sprite(type + "_bg", right - left, 10);
        return room;
    }
}
