/*
 * Singleton hub of the red-eye game that holds its scene parts. InitGame prepares the hand and the
 * character. DaTi runs once both eyes have had two drops: it forces the dropper down and brings in
 * the question and answer panels. YanZhao shows the next panel after the third correct answer.
 */
using UnityEngine;


public class RedEyeGlobal : MonoSingleton<RedEyeGlobal>, IClinicGame
{
    public Stomach_Hand hand;
    public RedEye_EyeDrops_Water eyeDrops;
    public RedEye_Chara chara;
    public RedEye_DropEyes dropEyes;
    public RedEye_Ti redEye_Ti;
    public RedEye_Answer redEye_Answer;
    public RedEye_YanZhaoBanshi redEye_YanZhaoBanshi;
    public Clock clock;



    public enum HitEyeType
    {
        none,
        lEye,
        rEye
    }


    public void InitGame()
    {
        hand.InitHand();
        chara.ShowChara();
    }

    public void DaTi()
    {
        dropEyes.ForceDropDown();
        redEye_Ti.ReShowBanshi();
        redEye_Answer.ReShowBanshi();
    }

    public void YanZhao()
    {
        redEye_YanZhaoBanshi.ReShowBanshi();
    }
}
