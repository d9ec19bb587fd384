/*
 * Tests the toys in Floor2 and Floor3: painting, the camera and printer, the clocks, the TV, the
 * mine cart, the music box, the chest, the slide, the dragons and the room music. Tests reach a
 * room through the helpers InFloor2, AtFloor2Toys and InFloor3, which chain Play commands from the
 * map, and most then check the printed log, the objects found by name and the AudioManager's
 * pooled sources. MoveTo turns world points into "move" commands, and PixelAt reads the drawing
 * board's texture under a world point. Most tests end by asserting that no exception was recorded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DragonBones;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToysTests
{
    static Transform Find(string name) => GameHost.Find(name)?.transform;
    static AudioManager Audio => MonoSingleton<AudioManager>.Instance;

    /// <summary>
    /// Entered from the map tile; "wait 4" gives the room change time to finish.
    /// </summary>
    static Play InFloor2(string language = "en") => Play.Returning(language: language).Do("tap Tile_Floor2", "wait 4");
    /// <summary>Floor2 with the camera panned to its right end, where its toys are.</summary>
    static Play AtFloor2Toys() => InFloor2().Do("drag 1800 540 to 200 540", "wait 1");
    /// <summary>
    /// The first tap on the door opens it and the second goes through; "wait 5" lets the room
    /// change and Floor3's little game start.
    /// </summary>
    static Play InFloor3(string language = "en") => InFloor2(language).Do("tap Door_Floor3", "wait 1", "tap Door_Floor3", "wait 5");

    /// <summary>"move X Y" to where a world point is on the screen.</summary>
    static string MoveTo(Vector3 world)
    {
        // The screen point is truncated to whole pixels for the command.
        var p = Camera.main.WorldToScreenPoint(world);
        return $"move {(int)p.x} {(int)p.y}";
    }

    /// <summary>The board's pixel under a world point.</summary>
    static Color PixelAt(Texture2D tex, Vector3 world)
    {
        var local = Find("Board").InverseTransformPoint(world);
        // This assumes one board-local unit per texture pixel. The board's centre is local (0, 0),
        // so for a 200 by 200 texture, local (-10, 5) reads pixel (90, 105).
        return tex.GetPixel((int)local.x + tex.width / 2, (int)local.y + tex.height / 2);
    }

    [Fact]
    public void ABrushPaintsUnderTheStroke_TheEraserClearsWithItsLoopingSound_AndTheSameBrushAgainPutsItAway()
    {
        var play = InFloor3();
        var tex = (Texture2D)Find("Board").GetComponent<RawImage>().texture;
        // The stroke runs from the board's centre 1.2 right and 0.5 up, and mid lies on it
        // halfway.
        Vector3 start = Find("Board").position, end = start + new Vector3(1.2f, 0.5f), mid = (start + end) / 2;
        float camX = Camera.main.transform.position.x, brushY = Find("Brush_Red").localPosition.y;

        // Selecting the brush raises it 20 units. The stroke paints red under its start and its
        // middle and leaves the corner pixel (0, 0) clear, and the camera must not pan.
        play.Do("tap Brush_Red", "down Board", MoveTo(end), "up");
        Assert.Equal(brushY + 20, Find("Brush_Red").localPosition.y);
        Assert.Equal(Color.red, PixelAt(tex, start));
        Assert.Equal(Color.red, PixelAt(tex, mid));
        Assert.Equal(Color.clear, tex.GetPixel(0, 0));
        Assert.Equal(camX, Camera.main.transform.position.x);

        // Selecting the eraser lowers the brush back, and pressing on the board starts the
        // eraser's looping sound.
        play.Do("tap Eraser", "down Board");
        Assert.True(play.Printed("[audio] eraser (loop)"));
        Assert.Equal(brushY, Find("Brush_Red").localPosition.y);
        play.Do("up", "wait 1.1");
        // Erasing leaves white with zero alpha rather than Color.clear, which is black with zero
        // alpha.
        Assert.Equal(new Color(1, 1, 1, 0), PixelAt(tex, start));
        // 1.1 seconds after the stroke ends, the eraser's sound has been stopped and every pooled
        // source has been released.
        Assert.All(Audio.SourceItems, s => Assert.Null(s.audioname));

        // The eraser tapped again is put away: a stroke over the red line changes nothing.
        play.Do("tap Eraser", "down Board", MoveTo(end), "up");
        Assert.Equal(Color.red, PixelAt(tex, mid));
        // The second eraser tap puts the eraser away, so only the first stroke logged the eraser
        // sound.
        Assert.Single(play.Log, l => l.StartsWith("[audio] eraser"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABrushStrokeAfterTheEraser_LeavesTheShowersRunningWaterSounding()
    {
        // The eraser's sound ends with its stroke; the shower's then takes its pooled source.
        var play = InFloor3().Do("tap Eraser", "down Board", "up", "wait 1.1", "down 1800 540", "move 100 540", "up", "wait 1", "tap Shower");
        // Exactly one pooled source plays the shower's sound.
        var shower = Audio.SourceItems.Single(s => s.audioname == "huasa");
        // The brush stroke that follows must not stop a source that now belongs to the shower.
        play.Do("down 100 540", "move 1800 540", "up", "wait 1", "tap Brush_Red", "down Board", "up", "wait 1.1");

        Assert.True(shower.audioSource.isPlaying);
        Assert.Equal("huasa", shower.audioname);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheRoomWritesAScreenshot_ThePhotoCameraFlashesAndShowsItsCapture_AndThePrinterPrintsOneSheetAtATime()
    {
        var play = AtFloor2Toys();
        // Reaching the toys writes Screenshot.png into the player's data folder.
        Assert.True(File.Exists(Path.Combine(play.DataFolder, "Screenshot.png")));

        play.Do("tap PhotoCamera");
        Assert.NotNull(Find("PhotoCamera/FlashLight"));
        play.Do("wait 1");
        Assert.Null(Find("PhotoCamera/FlashLight"));
        // The picture uses the capture as its texture, at 192 by 108, and the lens camera renders
        // into PhotoCameraView.
        var photo = Assert.IsType<Texture2D>(Find("Picture(Clone)/Photo").GetComponent<MeshRenderer>().material.mainTexture);
        Assert.Equal((192, 108), (photo.width, photo.height));
        Assert.Equal("PhotoCameraView", Find("Lens").GetComponent<Camera>().targetTexture.name);

        // A tap while the sheet slides out is ignored; the sheet can be taken once it is out.
        play.Do("tap Printer");
        var sheet = Find("PrintOut").GetChild(0);
        Assert.False(sheet.GetComponent<Collider>().enabled);
        play.Do("tap Printer", "wait 1");
        Assert.Equal(1, Find("PrintOut").childCount);
        Assert.True(sheet.GetComponent<Collider>().enabled);
        // Once it is out, the sheet rests at local y -0.9 and its collider is enabled so it can be
        // taken. Its sprite is one of the three papers.
        Assert.Equal(-0.9f, sheet.localPosition.y, 3);
        Assert.Contains(sheet.GetComponent<SpriteRenderer>().sprite.name, new[] { "paper_cat", "paper_house", "paper_flower" });
        // A tap after the sheet is out prints a second sheet, so PrintOut then holds two.
        play.Do("tap Printer", "wait 1");
        Assert.Equal(2, Find("PrintOut").childCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnAreaOfTheLensView_IsCapturedFromWhereItLies()
    {
        AtFloor2Toys();
        var lens = Find("Lens").GetComponent<Camera>();
        // The rect starts at (96, 54) and is 96 by 54. The result takes the rect's size, and both
        // corners hold the lens' background colour.
        var shot = Find("PhotoCamera").GetComponent<ScreenShot>().CaptureCamera(lens, new Rect(96, 54, 96, 54));

        Assert.Equal((96, 54), (shot.width, shot.height));
        Assert.Equal(lens.backgroundColor, shot.GetPixel(0, 0));
        Assert.Equal(lens.backgroundColor, shot.GetPixel(95, 53));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheTreatmentsClock_SlidesInTicksAndTurnsItsHandForTheCount_ThenHides()
    {
        // Red eyes is preset as just unlocked so that the ClinicTests steps can treat it.
        var play = Play.Returning(d => d.justUnlockSickType = RenSickType.redEyes);
        play.Do(ClinicTests.ToPatient).Do(ClinicTests.Diagnose);
        // The hand's angle while the clock shows (the treatment is gone when it ends).
        float? shown = null;
        // Runs after each engine update and keeps the hand's last angle while the clock exists.
        // The clock is gone by the end, so the angle can only be caught this way.
        System.Action watch = () => { if (Find("Clock/Hand") is Transform h) shown = h.localEulerAngles.z; };
        // The hook is removed right after the treatment so that it does not outlive this test.
        Engine.AfterUpdate += watch;
        ClinicTests.TreatRedEyes(play);
        Engine.AfterUpdate -= watch;

        Assert.True(play.Printed("[audio] clock"));
        // 4 s of a 12 s turn.
        Assert.InRange(shown.Value, 235, 245);
        Assert.Null(Find("Clock"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheWallClock_SpeaksTheTimeInEnglish_AndTheHintsAndTheSignAreEnglish()
    {
        var play = InFloor3();
        var now = System.DateTime.Now;
        play.Do("tap WallClock", "wait 1");

        var spoken = play.Log.Where(l => l.StartsWith("[audio] en_sd_")).Select(l => l.Substring("[audio] en_sd_".Length)).ToList();
        Assert.Equal("now", spoken[0]);
        // Twelve-hour form: at 15:00 the hour spoken is "3", and the last word is "pm".
        Assert.Equal((now.Hour > 12 ? now.Hour - 12 : now.Hour).ToString(), spoken[1]);
        Assert.Equal(now.Hour < 12 ? "am" : "pm", spoken[^1]);
        Assert.NotNull(Find("Hint/Hint_en"));
        Assert.Null(Find("Hint/Hint_zh"));
        // The sign's "text" slot shows display index 2 in English and 1 in Chinese.
        Assert.Equal(2, Find("Sign").GetComponent<UnityArmatureComponent>().armature.GetSlot("text").displayIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InChinese_TheWallClockSpeaksChinese_AndTheHintsAndTheSignAreChinese()
    {
        var play = InFloor3("zh");
        var now = System.DateTime.Now;
        play.Do("tap WallClock", "wait 1");

        var spoken = play.Log.Where(l => l.StartsWith("[audio] sd_")).ToList();
        Assert.Equal("[audio] sd_time", spoken[0]);
        Assert.Contains("[audio] sd_dian", spoken);
        // At a whole hour the speech ends on "dian", otherwise on "fen".
        Assert.Equal(now.Minute == 0 ? "[audio] sd_dian" : "[audio] sd_fen", spoken[^1]);
        Assert.False(play.Printed("[audio] en_sd_"));
        Assert.NotNull(Find("Hint/Hint_zh"));
        Assert.Null(Find("Hint/Hint_en"));
        Assert.Equal(1, Find("Sign").GetComponent<UnityArmatureComponent>().armature.GetSlot("text").displayIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InChinese_AWholeHourEndsAtDian_AndTwentyIsSpokenTwoTen()
    {
        InFloor3("zh");
        // SpeakTime is private, so it is called by reflection. The third argument is passed as
        // true, and the result is the list of clip names that are spoken.
        var speak = typeof(TellingTime).GetMethod("SpeakTime", BindingFlags.Instance | BindingFlags.NonPublic);
        List<string> Say(int hour, int minute) => (List<string>)speak.Invoke(Find("WallClock").GetComponent<TellingTime>(), new object[] { hour, minute, true });

        Assert.Equal(new[] { "time", "9", "dian" }, Say(9, 0));
        Assert.Equal(new[] { "time", "2", "10", "dian", "2", "10", "fen" }, Say(20, 20));
        // 19 is spoken as "10", "9" and 21 as "2", "10", "1", so tens above one are said as a
        // count followed by "10".
        Assert.Equal(new[] { "time", "10", "9", "dian", "2", "10", "1", "fen" }, Say(19, 21));
    }

    [Fact]
    public void TheTvCyclesItsProgrammesAndTheEye_AndTheMineCartKeepsToItsRailTurningItsWheels()
    {
        var play = AtFloor2Toys();
        var screen = Find("TV/Screen").GetComponent<SpriteRenderer>();
        Assert.Equal("tv_cartoon", screen.sprite.name);
        // The TV cycles cartoon, animals, then the eye with no screen sprite, and back to cartoon.
        play.Do("tap TV");
        Assert.Equal("tv_animals", screen.sprite.name);
        Assert.Null(Find("TV/Eye"));
        play.Do("tap TV");
        Assert.Null(screen.sprite);
        Assert.NotNull(Find("TV/Eye"));
        play.Do("tap TV");
        Assert.Equal("tv_cartoon", screen.sprite.name);
        Assert.Null(Find("TV/Eye"));

        // Dragged off the rail, the cart stays on the line between its ends.
        play.Do("down KuangChe", MoveTo(new Vector3(12, 0)), "up");
        var cart = Find("KuangChe");
        Assert.Equal(12, cart.position.x, 1);
        // The rail runs from (11, -4.2) with a slope of 1.4 per 2 units. At x 12, y is -4.2 + 0.7
        // = -3.5, and both wheels have turned by the same amount.
        Assert.Equal(-4.2f + (cart.position.x - 11) / 2 * 1.4f, cart.position.y, 3);
        Assert.NotEqual(0, cart.Find("WheelL").eulerAngles.z);
        Assert.Equal(cart.Find("WheelL").rotation, cart.Find("WheelR").rotation);
        play.Do("down KuangChe", MoveTo(new Vector3(14.5f, 2)), "up");
        // Dragged beyond the end, the cart stops at (13, -2.8), which is -4.2 + 2 / 2 * 1.4.
        Assert.Equal(new Vector2(13, -2.8f), (Vector2)cart.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMusicBoxDancesInTurnWithASound_TheChestOpensThenClosesBackwards_AndTheLittleGameLivesWhileItsRoomIsShown()
    {
        var play = InFloor3();
        // The reference is kept so that its destruction can be checked after leaving the room.
        var game = Find("LittleGame/BubbleGame(Clone)");
        Assert.NotNull(game);

        // The first tap plays dance and the second plays spin, with one of the two cheering sounds
        // each time.
        play.Do("tap MusicBox", "wait 0.5", "tap MusicBox", "wait 0.5");
        Assert.True(play.Printed("[armature] MusicBox_Anim: dance"));
        Assert.True(play.Printed("[armature] MusicBox_Anim: spin"));
        Assert.Equal(2, play.Log.Count(l => l == "[audio] huanhu" || l == "[audio] handclap"));

        // A tap while the lid moves is ignored.
        play.Do("tap ToyChest", "tap ToyChest", "wait 2.5", "tap ToyChest");
        // One opening and one backwards playing prove that the tap made during the lid's move was
        // ignored.
        Assert.Single(play.Log, l => l == "[armature] ToyChest_Anim: open");
        Assert.True(play.Printed("[armature] ToyChest_Anim: open (backwards)"));

        play.Do("tap BackDoor", "tap BackDoor", "wait 4");
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(game == null);
        play.Do("tap Door_Floor3", "tap Door_Floor3", "wait 5");
        // Coming back to Floor3 creates a new little game.
        Assert.NotNull(Find("LittleGame/BubbleGame(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACharacterDroppedOnTheSlidesSeat_RidesDownWithIt_AndLandsInTheRoom()
    {
        // The character is dragged onto the slide's seat, HuaTi, in two moves and then released.
        var play = InFloor3().Do("tap Open_Btn", "wait 1", "down tuzi", MoveTo(new Vector3(-0.3f, 0)), MoveTo(new Vector3(-0.3f, 1.5f)), "up", "wait 0.5");
        var tuzi = Find("tuzi");
        var seat = Find("HuaTi");
        // During the ride the character is parented to the seat and both colliders are off, so
        // neither can be grabbed. The seat is already below y 1.
        Assert.Equal(seat, tuzi.parent);
        Assert.False(tuzi.GetComponent<Collider>().enabled);
        Assert.False(seat.GetComponent<Collider>().enabled);
        Assert.True(seat.localPosition.y < 1);

        play.Do("wait 1.5");
        Assert.Equal("Floor3", tuzi.parent.name);
        Assert.True(tuzi.GetComponent<Collider>().enabled);
        Assert.True(seat.GetComponent<Collider>().enabled);
        // After the ride the character is under Floor3, both colliders are back on and the seat is
        // back at (-0.8, 1).
        Assert.Equal(new Vector3(-0.8f, 1), seat.localPosition);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheDragonsEatTheAppleDroppedInTheirMouths_OneAnimatedOneWithSmoke_AndTheAppleComesBack()
    {
        var play = InFloor3().Do("tap Open_Btn", "wait 1", "drag bianfu to 1176 600", "wait 1");
        // Between its idles the dragon plays one of its animations now and then.
        Assert.Contains(play.Log, l => l == "[armature] DragonAnim: wag" || l == "[armature] DragonAnim: roar");

        // Dropping the apple on bianfu's Mouth plays the eat animation and the CEEat sound.
        play.Do("drag Apple to bianfu/Mouth", "wait 0.5");
        Assert.True(play.Printed("[armature] DragonAnim: eat"));
        Assert.True(play.Printed("[audio] CEEat"));
        play.Do("wait 2.5");
        Assert.Equal("[armature] DragonAnim: idle", play.Log.Last(l => l.StartsWith("[armature] DragonAnim")));
        // After eating, bianfu returns to idle and the apple returns to (-1.5, -4).
        Assert.Equal(new Vector2(-1.5f, -4), (Vector2)Find("Apple").position);

        play.Do("drag lang to 900 600", "wait 1", "drag Apple to lang/Mouth", "wait 0.5");
        // lang eats with a smoke effect instead of an animation, and the sound plays again, giving
        // two CEEat lines in all.
        Assert.NotNull(Find("Smoke_Food(Clone)"));
        Assert.Equal(2, play.Log.Count(l => l == "[audio] CEEat"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachRoomHasItsMusicWithAFade_EffectsPlayAtTheSoundVolumeFromThePool_AndLoadingStopsThoseStillPlaying()
    {
        var play = InFloor2();
        Assert.Equal("OutClinic_Bg", Audio.GetNowMusicClipName());
        Assert.Equal(1, Audio.musicAudioSource.volume);
        int sources = Audio.SourceItems.Count;

        // As while an ad shows; then the back button's click and its own sound at once, and the
        // loading screen stops both: their sources are kept from the pool for a second.
        Audio.ChangeSoundVolume(0);
        play.Do("tap Back_Btn");
        Assert.True(play.Printed("[audio] BackBtn"));
        // The click and the button's own sound need extra pooled sources, and each new source
        // takes the sound volume of 0.
        Assert.True(Audio.SourceItems.Count > sources);
        Assert.All(Audio.SourceItems, s => Assert.Equal(0, s.audioSource.volume));
        var stopped = Audio.SourceItems.Where(s => s.audioname != null).ToList();
        // The loading screen stops both sounds at once: their clips are cleared while their names
        // still hold them out of the pool.
        Assert.Equal(2, stopped.Count);
        Assert.All(stopped, s => Assert.Null(s.audioSource.clip));
        play.Do("wait 1");
        // After a second all sources have been freed.
        Assert.All(Audio.SourceItems, s => Assert.Null(s.audioname));

        // The map's music comes in as the old one fades out.
        play.Do("wait 1.75");
        Assert.Equal("OutClinic_Bg", Audio.GetNowMusicClipName());
        // Part way through the fade the volume lies strictly between 0 and 1.
        Assert.InRange(Audio.musicAudioSource.volume, 0.01f, 0.99f);
        play.Do("wait 1");
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);
        Assert.Equal("none", Audio.GetNowMusicClipName());
        // Once the map is shown the music clip reports "none" at full volume.
        Assert.Equal(1, Audio.musicAudioSource.volume);
        // Any click sound that was played must be one of the four click clips.
        Assert.All(play.Log.Where(l => l.StartsWith("[audio] click")), l => Assert.Contains(l, new[] { "[audio] click1", "[audio] click2", "[audio] click3", "[audio] click4" }));
        Assert.Empty(Engine.Exceptions);
    }
}
