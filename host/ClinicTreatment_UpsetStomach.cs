/*
 * Builds the upset-stomach treatment prefab: child objects are made under the root, and their
 * components are wired into the StomachGlobal added there. Each germ gets its own copy of the list
 * of the two eye components, so the germs and the global share the eyes but not the list. Only the
 * first of the three germs is made active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upset-stomach treatment prefab (StomachGlobal, issue "Treatments 1"): the patient with its
/// eyelids, the eyes that follow a germ, the germs (one shown at a time) and the EndColl trigger they
/// are pushed into, the dirty spots, the spray on the tray hand, the progress bar.
/// </summary>
public static class ClinicTreatment_UpsetStomach
{
    public static GameObject Build() => ClinicPart.Prefab("upsetStomach", root =>
    {
        var t = root.transform;
        var stomach = root.AddComponent<StomachGlobal>();
        var chara = B.Go("Chara", t, 0, -1);
        ClinicPart.Charas(chara.transform, ren => B.Go("Yanpi", ren, 0, 3.2f, -0.1f).Sprite("yanpi", 2, 0.5f));
        stomach.chara = chara.AddComponent<Stomach_Chara>();
        for (int i = 0; i < 2; i++)
        {
            // The left eye is at x -0.6 and the right at 0.6. Each eye's own range is its x ± 0.2,
            // which is -0.8 to -0.4 for the left eye, while the follow range -5 to 5 is the same
            // for both.
            float x = i == 0 ? -0.6f : 0.6f;
            var eye = B.Go(i == 0 ? "LEye" : "REye", t, x, 2.2f, -0.2f).AddComponent<Stomach_CharaEye>();
            eye.gameObject.Sprite("eye", 0.3f, 0.3f);
            eye.eyeMinX = x - 0.2f;
            eye.eyeMaxX = x + 0.2f;
            eye.followMinX = -5;
            eye.followMaxX = 5;
            stomach.charaEyes.Add(eye);
        }
        B.Go("EndColl", t, -6, 2).Box2D(1.5f, 1.5f, true);
        // Each row holds one germ's x and y; GetLength(0) is the row count, 3, so three germs are
        // made.
        float[,] germs = { { 0, -1.5f }, { 1.2f, -0.5f }, { -1, -0.2f } };
        for (int i = 0; i < germs.GetLength(0); i++)
        {
            var germ = B.Go("Bacteria" + i, t, germs[i, 0], germs[i, 1], -0.5f, active: i == 0);
            germ.Sprite("bacteria", 1, 1);
            germ.Box2D(1, 1);
            var body = germ.AddComponent<Rigidbody2D>();
            // With a gravity scale of 0 the body does not fall under 2D gravity, and a drag of 1
            // slows it down after a push.
            body.gravityScale = 0;
            body.drag = 1;
            // This is a new list copied from charaEyes, and both eyes are added before this loop,
            // so every copy holds both eyes; later changes to one list do not reach the others.
            germ.AddComponent<Stomach_Bacteria>().charaEyes = new List<Stomach_CharaEye>(stomach.charaEyes);
            stomach.allBacteria.Add(germ);
        }
        for (int i = 0; i < 3; i++) stomach.dirty_SRs.Add(B.Go("Dirty" + i, t, -1.5f + 1.5f * i, -1.5f, -0.2f).Sprite("dirty", 1, 1));

        stomach.stomach_Hand = ClinicPart.Hand(t);
        stomach.stomach_Hand.gameObject.SetActive(false);
        var medic = B.Go("Medic", stomach.stomach_Hand.transform, -1.5f, 0, -0.5f);
        medic.Sprite("medic", 1.5f, 1.5f);
        medic.Box(1.5f, 1.5f);
        B.Go("MedicEffect", medic.transform, -0.8f, 0.5f).Box2D(1, 1, true).gameObject.Sprite("penwu", 1, 1);
        medic.AddComponent<Stomach_Medic>();

        var canvas = B.Canvas("Canvas", t, 5);
        stomach.progress = B.UI("Progress", canvas.transform, 0, 450, 600, 40, active: false).AddComponent<Stomach_Progress>();
        stomach.progress.progress_Img = stomach.progress.GetComponent<Image>();
        // Filled lets the Image's fill amount stand for progress.
        stomach.progress.progress_Img.type = Image.Type.Filled;
        stomach.finishedEffect = B.Go("FinishedEffect", t, 0, 0, -1, active: false);
    });
}
