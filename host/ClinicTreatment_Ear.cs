/*
 * Builds the ear treatment prefab: one Ear_Chara with a skin sprite and a hidden head per patient,
 * then the bandage, growths, wax, water and red laid out around the chara's spot at x = -2, then
 * the tools on the tray hand, each stored on an EarGlobal field.
 */
using UnityEngine;

/// <summary>
/// The ear treatment prefab (EarGlobal, issue "Treatments 2"): the ear close up (one head per patient and its skin),
/// the bandage with the scissors' start point, the growths, the wax, the water in the ear, the red, and the tools on
/// the tray hand (scissors, tweezers, swab, suction, medicine spray).
/// </summary>
public static class ClinicTreatment_Ear
{
    public static GameObject Build() => ClinicPart.Prefab("ear", root =>
    {
        var t = root.transform;
        var ear = root.AddComponent<EarGlobal>();
        var chara = B.Go("Chara", t, -2, 0, 1);
        // Ear_Chara goes on before Charas runs, so the callback can fill its lists: renHead and
        // skins gain one entry per SickRen in enum order, and index i of each is the same patient.
        ear.chara = chara.AddComponent<Ear_Chara>();
        ear.chara.renSkin = B.Go("Skin", chara.transform).Sprite("skin", 8, 9);
        ClinicPart.Charas(chara.transform, ren =>
        {
            ear.chara.renHead.Add(ren.gameObject);
            ear.chara.skins.Add(B.Blank("skin_" + ren.name, 8, 9));
        });

        var bandage = B.Go("BengDai", t, -3, -1.5f, -0.3f);
        bandage.Sprite("bengDai", 6, 3, 3);
        bandage.Box2D(6, 3);
        ear.bengDai = bandage.AddComponent<Ear_BengDai>();
        ear.bengDai.hint_Arrows = B.Go("HintArrows", bandage.transform, 0, 0, -0.1f);
        ear.bengDai.target_Scissor = B.Go("ScissorPoint", bandage.transform, -0.5f, -1).transform;
        // The scissors' target and Mask share one point, (-0.5, -1) on the bandage.
        ear.bengDai.mask = B.Go("Mask", bandage.transform, -0.5f, -1).transform;

        for (int i = 0; i < 2; i++)
        {
            var mogu = B.Go("MoGu" + (i + 1), t, -3.5f + 3 * i, 1.5f - i, -0.2f);
            // The growth's own sprite starts disabled, so only its Root shows; the two growths sit
            // at (-3.5, 1.5) and (-0.5, 0.5).
            mogu.Sprite("moGu", 0.8f, 1.2f, 2).enabled = false;
            B.Go("Root", mogu.transform).Sprite("moGuRoot", 0.8f, 0.8f, 2);
            var item = mogu.AddComponent<Ear_MoGuItem>();
            item.niePoint = B.Go("niePoint", mogu.transform, 0, 0.3f).transform;
            ear.moguItems.Add(item);
        }
        for (int i = 0; i < 2; i++)
            ear.dirtys_SR.Add(B.Go("ErShi" + (i + 1), t, -2.5f + 1.5f * i, -0.5f, -0.2f).Sprite("erShi", 0.7f, 0.7f, 2));
        var water = B.Go("EarWater", t, -2, -3.5f, -0.1f);
        // A trigger, so tools pass through the 2.5 x 2 area and only report contact.
        ear.water_Coll2D = water.Box2D(2.5f, 2, true);
        ear.water_Tf = B.Go("Water", water.transform, 0, -0.4f).transform;
        ear.water_Tf.gameObject.Sprite("water", 2.5f, 2, 1);
        // Red sits at the chara's x = -2, at sorting order 1.
        ear.red_SR = B.Go("Red", t, -2, 0, -0.1f).Sprite("red", 3, 3, 1);

        ear.hand = ClinicPart.Hand(t);
        var h = ear.hand.transform;
        var scissor = ClinicPart.Tool<Ear_Scissor>("Scissor", h, -1.5f, 0);
        B.Go("L", scissor.transform);
        B.Go("R", scissor.transform);
        ear.scissor_Obj = scissor.gameObject;
        var nieZi = ClinicPart.Tool<Ear_NieZi>("NieZi", h, -1.5f, 0, 0.6f, 2);
        // Tool already added HitColl as child 0, so up and down become children 1 and 2; niePoint
        // at -0.9 is 0.1 short of the 2-unit tweezers' lower end.
        foreach (var part in new[] { "up", "down" }) B.Go(part, nieZi.transform);
        B.Go("niePoint", nieZi.transform, 0, -0.9f);
        ear.nieZi_Obj = nieZi.gameObject;
        var swab = ClinicPart.Tool<Ear_MianQian>("MianQian", h, -1.5f, 0);
        swab.qianDirtySR = B.Go("QianDirty", swab.transform).Sprite("qianDirty", 0.5f, 0.5f, 1);
        ear.mianQin_Obj = swab.gameObject;
        ear.inhaleWater_Obj = ClinicPart.Tool<Ear_InhaleWater>("InhaleWater", h, -1.5f, 0).gameObject;
        var medic = ClinicPart.Tool<Ear_Medic>("Medic", h, -1.5f, 0);
        medic.smokePart = B.Go("Smoke", medic.transform).AddComponent<ParticleSystem>();
        medic.bulingPart = B.Go("Buling", medic.transform).AddComponent<ParticleSystem>();
        ear.medic_Obj = medic.gameObject;
    });
}
