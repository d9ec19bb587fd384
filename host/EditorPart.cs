using UnityEngine;

/// <summary>
/// The makers' editor and debug helpers (issue "Editor and debug helpers"). Floor2, at its left
/// end: the clothes editing figures (ToSavePos records a model's pieces, ChangeClothes_Edit dresses
/// a figure from them with ReadClothesSpr_Edit's sprites). Floor3: a furniture panel's items (A2,
/// off the screen's right edge as the panel waits there), a furniture sprite (A3) and the debug
/// prints (A1, A4, A5).
/// </summary>
public static class EditorPart
{
    /// <summary>The model's pieces: slot, sprite under Resources/yifu, local position.</summary>
    static readonly (BodyEnum slot, string sprite, float x, float y)[] Sailor =
    {
        (BodyEnum.CLArm, "sailor_larm", -0.5f, 0.2f), (BodyEnum.CBody, "sailor_body", 0, 0),
        (BodyEnum.CRArm, "sailor_rarm", 0.5f, 0.2f), (BodyEnum.CLLeg, "sailor_lleg", -0.2f, -0.8f),
        (BodyEnum.CRLeg, "sailor_rleg", 0.2f, -0.8f),
    };

    public static void Build(GameObject floor2, GameObject floor3)
    {
        var clothes = B.Go("ClothesEdit", floor2.transform, -13.5f, -20);
        clothes.AddComponent<ReadClothesSpr_Edit>();
        var model = Figure("ClothesModel", clothes.transform, 0);
        foreach (var (slot, sprite, x, y) in Sailor)
        {
            var piece = model.Find("Body/" + slot);
            piece.localPosition = new Vector3(x, y);
            piece.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("yifu/" + sprite);
        }
        model.gameObject.AddComponent<ToSavePos>();
        var figure = Figure("ClothesFigure", clothes.transform, 1.5f);
        figure.Find("Body").gameObject.Box(1, 2);
        figure.gameObject.AddComponent<SetClothes>().clothesName = "sailor";
        figure.gameObject.AddComponent<ChangeClothes_Edit>();

        var panel = B.Canvas("FurnitureEdit", floor3.transform, 30);
        var content = B.UI("Content", panel.transform, 1200, 0, 200, 600, image: false);
        content.AddComponent<A2>().startWith = "toy_1_";
        B.UI("Item", content.transform, 0, 100, 160, 160).AddComponent<BanshiItem_Furniture>().siteType = FurnitureSiteType.OnGround;
        B.UI("Item", content.transform, 0, -100, 160, 160).AddComponent<BanshiItem_Toy>().siteType = FurnitureSiteType.toy;

        var sofa = B.Go("Sofa", floor3.transform, 4, -2);
        sofa.Sprite("sofa", 3, 2);
        sofa.AddComponent<A3>();

        var debug = B.Go("Debug", floor3.transform, 0, -20);
        debug.AddComponent<A1>();
        debug.AddComponent<Rigidbody2D>().isKinematic = true;
        debug.AddComponent<A4>();
        debug.AddComponent<ParticleSystem>();
        debug.AddComponent<A5>();
    }

    /// <summary>A figure: a Body holding one sprite slot per BodyEnum.</summary>
    static Transform Figure(string name, Transform parent, float x)
    {
        var figure = B.Go(name, parent, x);
        var body = B.Go("Body", figure.transform);
        foreach (var slot in System.Enum.GetNames(typeof(BodyEnum))) B.Go(slot, body.transform).AddComponent<SpriteRenderer>();
        return figure.transform;
    }
}
