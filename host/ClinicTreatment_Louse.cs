using System;
using UnityEngine;

/// <summary>
/// The lice treatment prefab (LouseGlobal, issue "Treatments 2"): the patients, the scalp ("PiFu", one skin sprite per
/// patient), the lice wandering in their polygon, the dirt and the rash, and the tools on the tray hand (spray, towel,
/// ointment, perfume). The scalp sits at the perfume's z: Louse_Perfume tests its overlap with z counted.
/// </summary>
public static class ClinicTreatment_Louse
{
    public static GameObject Build() => ClinicPart.Prefab("louse", root =>
    {
        var t = root.transform;
        var louse = root.AddComponent<LouseGlobal>();
        var chara = B.Go("Chara", t, 0, -1);
        ClinicPart.Charas(chara.transform, _ => { });
        louse.chara = chara.AddComponent<Louse_Chara>();
        louse.chara.piFu_SR = B.Go("PiFu", chara.transform, 0, 3, -1.5f).Sprite("piFu", 5, 2.5f);
        foreach (SickRen ren in Enum.GetValues(typeof(SickRen))) louse.chara.piFuSprs.Add(B.Blank("piFu_" + ren, 5, 2.5f));

        var range = B.Go("LouseRange", t, 0, 2).AddComponent<Louse_MoveRange>();
        range.lRangePoint = B.Go("L", range.transform, -1.2f, -0.6f).transform;
        range.rRangePoint = B.Go("R", range.transform, 1.2f, 0.6f).transform;
        foreach (var (x, y) in new[] { (-1.2f, -0.6f), (1.2f, -0.6f), (1.2f, 0.6f), (-1.2f, 0.6f) })
            range.range_Tfs.Add(B.Go("P", range.transform, x, y).transform);
        for (int i = 0; i < 3; i++)
        {
            var bug = B.Go("Louse" + (i + 1), t, -0.8f + 0.8f * i, 2, -0.2f);
            B.Go("Body", bug.transform).Armature();
            bug.AddComponent<Louse_LouseMove>().fishMoveRange = range;
            louse.bugItems.Add(bug.AddComponent<Louse_BugItem>());
        }
        for (int i = 0; i < 2; i++)
        {
            louse.dirtys_SR.Add(B.Go("Dirty" + (i + 1), t, -1 + 2 * i, 1.2f, -0.1f).Sprite("dirty", 0.8f, 0.8f, 2));
            louse.zhong_SR.Add(B.Go("Zhong" + (i + 1), t, -1.5f + 3 * i, 2.5f, -0.1f).Sprite("zhong", 0.6f, 0.6f, 2));
        }

        louse.hand = ClinicPart.Hand(t);
        var h = louse.hand.transform;
        var killer = ClinicPart.Tool<Louse_BugKiller>("BugKiller", h, -1.5f, 0);
        killer.transform.GetChild(0).gameObject.Box2D(3, 2, true);
        B.Go("Spray", killer.transform).Sprite("spray", 3, 2);
        louse.bugKiller_Obj = killer.gameObject;
        louse.towel_Obj = ClinicPart.Tool<Louse_Tower>("Towel", h, -1.5f, 0).gameObject;
        var medic = ClinicPart.Tool<Louse_Medic>("Medic", h, -1.5f, 0);
        medic.qianDirtySR = B.Go("QianDirty", medic.transform).Sprite("qianDirty", 0.5f, 0.5f, 1);
        louse.medic_Obj = medic.gameObject;
        var perfume = ClinicPart.Tool<Louse_Perfume>("Perfume", h, -1.5f, 0);
        perfume.smokePart = B.Go("Smoke", perfume.transform).AddComponent<ParticleSystem>();
        perfume.bulingPart = B.Go("Buling", perfume.transform).AddComponent<ParticleSystem>();
        louse.perfume_Obj = perfume.gameObject;
    });
}
