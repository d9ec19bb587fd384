/*
 * Builds the Start scene's objects. It makes a tagged main camera that carries Start_Anim, and
 * hands Start_Anim the title sprites and the start button. It also builds the logo animation with
 * its four armatures, the AdPay object and an event system. ShopPart.BuildTitle adds the rating
 * buttons, the more-games lists and their canvas under the same title object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The "Start" scene: consent, splash, the maker's logo animation, then the title with the start button.</summary>
public static class StartScene
{
    public static void Build()
    {
        var camGo = B.Go("Main Camera", null, 0, 0, -10);
        // Camera.main finds the camera by this tag, and ModelButton casts its touch rays from it.
        camGo.tag = "MainCamera";
        camGo.AddComponent<Camera>();
        camGo.AddComponent<AudioListener>();
        var startAnim = camGo.AddComponent<Start_Anim>();

        var title = B.Go("Canvas");
        B.Go("Title", title.transform, 0, 2).Sprite("title", 8, 2);
        var tuzi = B.Go("Tuzi", title.transform, 5, -1.5f);
        tuzi.Sprite("tuzi", 3, 4);
        var startBtn = B.Go("StartBtn", title.transform, 0, -2.5f);
        startBtn.Sprite("start_btn", 3, 1.5f);
        startBtn.Box(3, 1.5f);
        startAnim.canvas = title;
        startAnim.tuzi_Tf = tuzi.transform;
        startAnim.startBtn = startBtn.AddComponent<MyCollButton>();
        ShopPart.BuildTitle(title.transform);

        var logo = B.Go("SyvobexAnim");
        logo.AddComponent<AudioSource>().enabled = false;
        var anim = logo.AddComponent<SyvobexAnim>();
        anim.animFinished = new UnityEngine.Events.UnityEvent();
        // Of the four armatures, only this one starts inactive.
        anim.UAC_paopaoqiu = B.Go("paopaoqiu", logo.transform, active: false).Armature();
        anim.UAC_qiu = B.Go("qiu", logo.transform).Armature();
        anim.UAC_paopaotu = B.Go("paopaotu", logo.transform).Armature();
        anim.UAC_papoword = B.Go("papoword", logo.transform).Armature();

        var adPay = B.Go("AdPay").AddComponent<AdPay>();
        adPay.platform_GuoNei = Platform_GuoNei.huawei;
        // The timer starts at the full count-down time.
        adPay.Timer = adPay.CountDownTime;

        // The UI buttons on the canvas that BuildTitle makes need an EventSystem in the scene to
        // receive input.
        B.Go("EventSystem").AddComponent<EventSystem>();
    }
}
