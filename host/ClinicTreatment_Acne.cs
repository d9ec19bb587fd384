using UnityEngine;

/// <summary>
/// The acne treatment prefab (AcneGlobal, issue "Treatments 2"): each patient's face ("Lian", which the game hangs on
/// the armature's "1bizi") with its pimples, face mask and the two eye points, the tools on the tray hand (the pimple
/// tool, the cream, the mask pen, the "YanTie" tray of cucumber slices), the clock.
/// </summary>
public static class ClinicTreatment_Acne
{
    public static GameObject Build() => ClinicPart.Prefab("acne", root =>
    {
        var t = root.transform;
        var acne = root.AddComponent<AcneGlobal>();
        var chara = B.Go("Chara", t, 0, -1);
        ClinicPart.Charas(chara.transform, ren =>
        {
            B.Go("1bizi", ren.Find("Body"), 0, 2);
            var lian = B.Go("Lian", ren, 0, 2).transform;
            var dou = B.Go("Doudou", lian, 0, 0, -0.1f).transform;
            float[,] at = { { -1.2f, 0.3f }, { 1.2f, 0.3f }, { 0, -0.9f } };
            for (int i = 0; i < 3; i++) B.Go("Dou" + (i + 1), dou, at[i, 0], at[i, 1]).Sprite("doudou", 0.5f, 0.5f, 2);
            B.Go("faceMask", lian, 0, 0, -0.2f).Sprite("faceMask", 3.5f, 3, 4);
            B.Go("yanTie_L", lian, -0.8f, 0.6f, -0.3f);
            B.Go("yanTie_R", lian, 0.8f, 0.6f, -0.3f);
        });
        acne.chara = chara.AddComponent<Acne_Chara>();
        acne.chara.acne_White = B.Blank("acne_White", 0.5f, 0.5f);

        acne.hand = ClinicPart.Hand(t);
        var h = acne.hand.transform;
        acne.douTool_Obj = ClinicPart.Tool<Acne_DouTool>("DouTool", h, -1.5f, 0).gameObject;
        acne.gao_Obj = ClinicPart.Tool<Acne_Gao>("Gao", h, -1.5f, 0).gameObject;
        B.Go("Cream", acne.gao_Obj.transform).AddComponent<ParticleSystem>();
        acne.faceMaskPen_Obj = ClinicPart.Tool<Acne_FaceMaskPen>("FaceMaskPen", h, -1.5f, 0).gameObject;
        B.Go("pen", acne.faceMaskPen_Obj.transform).Sprite("halfPen", 1.5f, 0.8f);
        acne.yanTie_Obj = B.Go("YanTie", h, -1.5f, 0);
        acne.yanTie_Obj.Sprite("yanTie", 2, 1.5f);
        ClinicPart.Tool<Acne_HuangGua>("HuangGua", acne.yanTie_Obj.transform, 0, 0, 1, 1).transform.localScale = Vector3.one * 0.7f;
        acne.clock = ClinicPart.Clock(t);
    });
}
