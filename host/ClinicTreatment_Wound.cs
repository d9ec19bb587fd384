using UnityEngine;

/// <summary>
/// The wound treatment prefab (WoundGlobal, issue "Treatments 1"): the hurt hand (its sprite per
/// patient) with leaves, dirt and red marks, and the brush, medicine and laser pen on the tray hand.
/// </summary>
public static class ClinicTreatment_Wound
{
    public static GameObject Build() => ClinicPart.Prefab("wound", root =>
    {
        var t = root.transform;
        var wound = root.AddComponent<WoundGlobal>();
        foreach (SickRen ren in System.Enum.GetValues(typeof(SickRen))) wound.handSprs.Add(B.Blank("woundHand_" + ren, 6, 4));
        var hurt = B.Go("HurtHand", t, 0, 0.5f);
        hurt.Sprite("woundHand", 6, 4);
        wound.hurtHand = hurt.AddComponent<Wound_HurtHand>();
        for (int i = 0; i < 2; i++)
        {
            float x = i == 0 ? -1 : 1;
            wound.hurtHand.yiezi_SRs.Add(B.Go("Yezi" + i, hurt.transform, x, 1, -0.3f).Sprite("yezi", 1, 1));
            wound.hurtHand.dirty_SRs.Add(B.Go("Dirty" + i, hurt.transform, x, 0, -0.2f).Sprite("woundDirty", 1, 1));
            wound.hurtHand.hong_SRs.Add(B.Go("Hong" + i, hurt.transform, x, -1, -0.1f).Sprite("hong", 1, 1));
        }

        wound.hand = ClinicPart.Hand(t);
        wound.shuaZi_Obj = ClinicPart.Tool<Wound_ShuaZi>("ShuaZi", wound.hand.transform, -1.5f, 0).gameObject;
        var medic = ClinicPart.Tool<Wound_Medic>("Medic", wound.hand.transform, -1.5f, 0);
        medic.qianDirtySR = B.Go("Qian", medic.transform, 0, 0, -0.1f).Sprite("medicDirty", 1.5f, 1.5f);
        wound.medic_Obj = medic.gameObject;
        wound.laserPen_Obj = ClinicPart.Tool<Wound_LaserPen>("LaserPen", wound.hand.transform, -1.5f, 0).gameObject;
    });
}
