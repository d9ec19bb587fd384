/*
 * Makes a vessel act as a chair. A character placed in it has its legs tweened outward into a
 * sitting pose, and one that leaves has its limbs reset. Goods without a Character are ignored.
 */
using DG.Tweening;
using UnityEngine;

public class Chair : Vessel, ICharaBackBan_LoadScene_Vessel
{

    protected override void Start()
    {
        base.Start();


        onChildAdded.AddListener((inGoods) =>
        {
            CharacterSitDown(inGoods.transform, true);

        });

        onChildRemoved.AddListener((outGoods) =>
        {
            CharacterSitDown(outGoods.transform, false);
        });


    }

    private void CharacterSitDown(Transform tran, bool isSitDown)
    {
        // Goods that are not characters may sit in the chair, but nothing about them changes.
        if (!tran.GetComponent<Character>())
        {

            return;
        }
        var ch = tran.GetComponent<Character>();


        if (isSitDown)
        {
            // Running leg tweens are killed first, so an earlier tween cannot keep turning the
            // legs after the sitting pose starts.
            ch.LLeg_Tween.Kill();
            ch.RLeg_Tween.Kill();

            // The legs turn to -20 and 20 degrees on z in 0.2 s. This needs children named LLeg
            // and RLeg.
            ch.LLeg_Tween = tran.Find("LLeg").DOLocalRotate(new Vector3(0, 0, -20), 0.2f);
            ch.RLeg_Tween = tran.Find("RLeg").DOLocalRotate(new Vector3(0, 0, 20), 0.2f);


        }
        else
        {

            ch.ResetLimbsRotate();


        }








    }

    /// <summary>
    /// A sitter put back in the panel stands up as when it leaves the chair.
    /// </summary>
    public void ResetChara(Character chara) => onChildRemoved.Invoke(chara);

    private void Reset()
    {
        Mytitle = _MyTitleEnum.chair;
        maxCount = 1;
        pointCount = 1;
        onlyInclude = true;
        // The SortingGroup is added only when none exists, so resetting the component again does
        // not stack duplicates.
        if (!GetComponent<UnityEngine.Rendering.SortingGroup>())
        {

            gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();

        }

    }
}
