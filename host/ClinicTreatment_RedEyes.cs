/*
 * Builds the red-eyes treatment prefab inside the ClinicPart.Prefab callback: child objects are
 * made under the root, and their components are stored on the RedEyeGlobal added to that root, so
 * that one component can reach every piece. The drop, the counting card, the answer board and the
 * patch panel are made with active: false, while the patient, the hand and the clock are not.
 */
using UnityEngine;

/// <summary>
/// The red-eyes treatment prefab (RedEyeGlobal, issue "Treatments 1"): the patient with its eyes, the
/// dropper on the tray hand, the counting card and the answer board, the eye patch panel, the clock.
/// </summary>
public static class ClinicTreatment_RedEyes
{
    public static GameObject Build() => ClinicPart.Prefab("redEyes", root =>
    {
        var t = root.transform;
        var eyes = root.AddComponent<RedEyeGlobal>();
        var chara = B.Go("Chara", t, 0, -1);
        // The callback gets a transform named ren, and the two eye colliders and YanzhaoPoint are
        // placed under it; the point has LEye's x and y but sits at z -0.2.
        ClinicPart.Charas(chara.transform, ren =>
        {
            B.Go("LEye", ren, -0.8f, 1.5f).Box2D(0.8f, 0.6f);
            B.Go("REye", ren, 0.8f, 1.5f).Box2D(0.8f, 0.6f);
            B.Go("YanzhaoPoint", ren, -0.8f, 1.5f, -0.2f);
        });
        eyes.chara = chara.AddComponent<RedEye_Chara>();
        eyes.hand = ClinicPart.Hand(t);
        eyes.dropEyes = ClinicPart.Tool<RedEye_DropEyes>("DropEyes", eyes.hand.transform, -1.5f, 0);
        var drop = B.Go("EyeDrops", t, active: false);
        drop.Sprite("eyeDrop", 0.2f, 0.3f);
        eyes.eyeDrops = drop.AddComponent<RedEye_EyeDrops_Water>();

        var ti = B.Go("Ti", t, 0, 1.5f, -0.5f, active: false);
        B.Go("ti", ti.transform, 2).Sprite("ti_3", 3, 3);
        eyes.redEye_Ti = ti.AddComponent<RedEye_Ti>();
        eyes.redEye_Ti.ti_3 = B.Blank("ti_3", 3, 3);
        eyes.redEye_Ti.ti_6 = B.Blank("ti_6", 3, 3);
        eyes.redEye_Ti.ti_9 = B.Blank("ti_9", 3, 3);

        var answer = B.Go("Answer", t, 0, 0, -0.5f, active: false);
        eyes.redEye_Answer = answer.AddComponent<RedEye_Answer>();
        eyes.redEye_Answer.numSprs = new Sprite[9];
        // Index i holds the sprite named num(i+1), so index 0 is num1 and index 8 is num9.
        for (int i = 0; i < 9; i++) eyes.redEye_Answer.numSprs[i] = B.Blank("num" + (i + 1), 1, 1);
        for (int i = 0; i < 3; i++)
        {
            // The three items form a column at x -1.5 with y = 3 - 2.5·i, which gives 3, 0.5 and
            // -2 for i = 0, 1 and 2.
            var item = B.Go("Answer" + (i + 1), answer.transform, -1.5f, 3 - 2.5f * i);
            item.Sprite("answerItem", 1.6f, 1.6f);
            item.Box(1.6f, 1.6f);
            B.Go("num", item.transform, 0, 0, -0.1f).Sprite("num1", 1, 1);
            eyes.redEye_Answer.redEye_AnswerItems.Add(item.AddComponent<RedEye_AnswerItem>());
        }

        var patches = B.Go("YanZhaoBanshi", t, 0, 0, -0.5f, active: false);
        patches.Sprite("yanZhaoBanshi", 3, 3);
        eyes.redEye_YanZhaoBanshi = patches.AddComponent<RedEye_YanZhaoBanshi>();
        // The patch tool is a child of the patch panel rather than the tray hand, so it moves with
        // the panel; its component is not stored on RedEyeGlobal.
        ClinicPart.Tool<RedEye_YanZhao>("YanZhao", patches.transform, 1.5f, 0);
        eyes.clock = ClinicPart.Clock(t);
    });
}
