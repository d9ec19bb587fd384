/*
 * Builds the thorn treatment prefab: one hurt hand with a blank sprite per patient in hand_Sprs
 * (SickRen order), two thorn spots with their dirt, swellings and plaster points, the tray tools,
 * and a hidden plaster board that carries the plaster.
 */
using UnityEngine;

/// <summary>
/// The thorn-in-the-hand treatment prefab (CiGlobal, issue "Treatments 1"): the hurt hand (its sprite
/// per patient) with thorns, dirt, swellings and plaster points, the tweezers, towel and medicine on
/// the tray hand, the plaster board.
/// </summary>
public static class ClinicTreatment_HandCi
{
    public static GameObject Build() => ClinicPart.Prefab("handCi", root =>
    {
        var t = root.transform;
        var ci = root.AddComponent<CiGlobal>();
        foreach (SickRen ren in System.Enum.GetValues(typeof(SickRen))) ci.hand_Sprs.Add(B.Blank("ciHand_" + ren, 6, 4));
        var hurt = B.Go("HurtHand", t, 0, 0.5f);
        hurt.Sprite("ciHand", 6, 4);
        ci.hurtHand = hurt.AddComponent<Ci_HurtHand>();
        // Each row is one spot (x, y); the thorn, swelling and plaster point share it, while the
        // dirt goes to the mirrored (-x, y), so dirt 0 lands at (-1.5, 1).
        float[,] spots = { { 1.5f, 1 }, { -1.5f, -0.5f } };
        for (int i = 0; i < 2; i++)
        {
            float x = spots[i, 0], y = spots[i, 1];
            var thorn = B.Go("Ci" + i, hurt.transform, x, y, -0.2f).AddComponent<Ci_CiItem>();
            thorn.gameObject.Sprite("ci", 0.6f, 0.2f);
            // 0.3 is half the 0.6 thorn, so niePoint sits at its right end.
            thorn.niePoint = B.Go("NiePoint", thorn.transform, 0.3f).transform;
            // One unit up and right of the spot: thorn 0 gives (2.5, 2, -0.2).
            thorn.baEndPos_L = new Vector3(x + 1, y + 1, -0.2f);
            ci.hurtHand.ci_CiItems.Add(thorn);
            ci.hurtHand.dirtys_SR.Add(B.Go("Dirty" + i, hurt.transform, -x, y, -0.1f).Sprite("ciDirty", 1, 1));
            ci.hurtHand.zhong_SR.Add(B.Go("Zhong" + i, hurt.transform, x, y, -0.1f).Sprite("zhong", 1, 1));
            ci.tiePoint.Add(B.Go("TiePoint" + i, hurt.transform, x, y, -0.3f).transform);
        }

        ci.hand = ClinicPart.Hand(t);
        var niezi = ClinicPart.Tool<Ci_Niezi>("Niezi", ci.hand.transform, -1.5f, 0, 1.5f, 0.4f);
        foreach (var part in new[] { "up", "down" }) B.Go(part, niezi.transform);
        // -0.7 is 0.05 inside the left end of the 1.5-unit tweezers.
        B.Go("niePoint", niezi.transform, -0.7f);
        ci.niezi_Obj = niezi.gameObject;
        ci.towel_Obj = ClinicPart.Tool<Ci_Towel>("Towel", ci.hand.transform, -1.5f, 0).gameObject;
        var medic = ClinicPart.Tool<Ci_Medic>("Medic", ci.hand.transform, -1.5f, 0);
        medic.qianDirtySR = B.Go("Qian", medic.transform, 0, 0, -0.1f).Sprite("medicDirty", 1.5f, 1.5f);
        ci.medic_Obj = medic.gameObject;

        var board = B.Go("TieBanshi", t, 0, -3, -0.5f, active: false);
        board.Sprite("tieBanshi", 4, 2);
        ci.tieBanshi = board.AddComponent<Ci_TieBanshi>();
        // The plaster is parented to the hidden board, so it stays hidden until the board is
        // shown.
        ClinicPart.Tool<Ci_Tie>("Tie", board.transform, -1.2f, 0, 1.2f, 0.5f);
    });
}
