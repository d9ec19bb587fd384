/*
 * Builds the cold treatment prefab in one pass and stores each piece on a ColdGlobal field: the
 * per-patient drop points from ClinicPart.Charas, the hidden thermometer display and germ game,
 * then the tools on the tray hand.
 */
using UnityEngine;

/// <summary>
/// The cold treatment prefab (ColdGlobal, issue "Treatments 2"): each patient with its drop points (thermometer,
/// forehead with the ice bag's place, the nose on the head the game hangs on the armature's "1tou", medicine, water),
/// the thermometer display, the germ mini-game, and the tools on the tray hand.
/// </summary>
public static class ClinicTreatment_Cold
{
    public static GameObject Build() => ClinicPart.Prefab("cold", root =>
    {
        var t = root.transform;
        var cold = root.AddComponent<ColdGlobal>();
        var chara = B.Go("Chara", t, 0, -1);
        ClinicPart.Charas(chara.transform, ren =>
        {
            // 1tou and tou both sit 3 units above the patient's origin, where Body also sits, so
            // they start at one spot.
            B.Go("1tou", ren.Find("Body"), 0, 3);
            var head = B.Go("tou", ren, 0, 3).transform;
            B.Go("Han", head, 0, 0.6f, -0.1f).Armature();
            B.Go("bizi", head, 0, -0.5f, -0.1f).Box2D(0.8f, 0.6f);
            B.Go("TiWenJi", ren, 1.2f, 1.5f, -0.1f).Box2D(1, 1);
            var forehead = B.Go("eTou", ren, 0, 3.8f, -0.1f);
            forehead.Sprite("eTou", 1.6f, 0.8f, 1);
            forehead.Box2D(1.6f, 0.8f);
            B.Go("iceBag", forehead.transform);
            B.Go("medic", ren, 0, 2, -0.1f).Box2D(0.8f, 0.6f);
            B.Go("water", ren, 0, 2, -0.1f).Box2D(0.8f, 0.6f);
        });
        cold.chara = chara.AddComponent<Cold_Chara>();

        var show = B.Go("TiWenJi_Show", t, -6.5f, 2, -0.5f, active: false);
        show.Sprite("tiWenJi_Show", 1, 3);
        B.Go("TiWenJi_Drag", show.transform);
        // Sliced mode is what makes SpriteRenderer.size take effect; the starting size is the
        // sprite's full 0.2 x 2.5.
        var mercury = B.Go("temperature", show.transform, 0, -1, -0.1f).Sprite("temperature", 0.2f, 2.5f, 1);
        mercury.drawMode = SpriteDrawMode.Sliced;
        mercury.size = new Vector2(0.2f, 2.5f);
        cold.tiWenJi_Show = show.AddComponent<Cold_TiWenJi_Show>();

        cold.killGermGame = B.Go("KillGermGame", t, 0, 0, -0.8f, active: false);
        // The background is at order 8, the germ frames at 9 and the spray at 10, so each layer
        // draws over the one before.
        B.Go("bg", cold.killGermGame.transform, 0, 0, 0.1f).Sprite("germBg", 1, 1, 8);
        var germs = B.Go("Germs", cold.killGermGame.transform);
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1, 2 the germs land at x = -3, 0, 3 and y = 1, 0, -1; only frame f0
            // starts shown.
            var germ = B.Go("Germ" + (i + 1), germs.transform, -3 + 3 * i, 1 - i);
            for (int f = 0; f < 2; f++) B.Go("f" + f, germ.transform, active: f == 0).Sprite("germ" + f, 1, 1, 9);
            cold.germItems.Add(germ.AddComponent<Cold_GermItem>());
        }

        cold.hand = ClinicPart.Hand(t);
        var h = cold.hand.transform;
        cold.tiWenJi_Drag = ClinicPart.Tool<Cold_TiWenJi_Drag>("TiWenJi_Drag", h, -1.5f, 0).gameObject;
        cold.towel = ClinicPart.Tool<Cold_Towel>("Towel", h, -1.5f, 0).gameObject;
        cold.iceBag = ClinicPart.Tool<Cold_IceBag>("IceBag", h, -1.5f, 0).gameObject;
        cold.paperTowel = ClinicPart.Tool<Cold_PaperTowel>("PaperTowel", h, -1.5f, 0).gameObject;
        var killer = ClinicPart.Tool<Cold_GermKiller>("GermKiller", h, -1.5f, 0);
        // Child 0 is the HitColl that ClinicPart.Tool adds, a 0.75 x 0.75 trigger for the 1.5-unit
        // tool, so the spray covers exactly its hit area.
        killer.transform.GetChild(0).gameObject.Sprite("spray", 0.75f, 0.75f, 10);
        cold.germKiller = killer.gameObject;
        cold.medic = ClinicPart.Tool<Cold_Medic>("Medic", h, -1.5f, 0).gameObject;
        cold.water = ClinicPart.Tool<Cold_Water>("Water", h, -1.5f, 0).gameObject;
    });
}
