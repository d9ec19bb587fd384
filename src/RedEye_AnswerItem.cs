/*
 * A clickable number button on the answer panel. Its listeners are added on the first SetNum call.
 * Press and release scale the button, and a click asks RedEye_Answer whether its number is right.
 * A right answer advances to the next question; a wrong one shakes the button.
 */
using UnityEngine;
using DG.Tweening;


public class RedEye_AnswerItem : MyCollButton
{
    public RedEye_Answer redEye_Answer;
    public int num;//设置的数值

    private SpriteRenderer num_SR;
    /// <summary>
    /// Guards Init, so repeated SetNum calls do not add the listeners again.
    /// </summary>
    private bool isInit;
    private Tweener shakeTween;



    private void Init()
    {
        num_SR = FindHelper.FindChild<SpriteRenderer>(transform, "num");

        OnMouseDown_.AddListener(() =>
        {
            transform.DOScale(0.9f, 0.1f);
        });
        OnMouseUp_.AddListener(() =>
        {
            transform.DOScale(1f, 0.1f);
        });
        OnMouseClick.AddListener(() =>
        {
            redEye_Answer.DecideRight(num, (isRight) =>
            {
                if (isRight)
                {
                    redEye_Answer.FinishedATi();
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.rightNum);
                }
                else
                {
                    shakeTween.Rewind();
                    // Shakes for 0.3 s with strength 0.5, vibrato 25 and randomness 10, fading
                    // out.
                    shakeTween = transform.DOShakePosition(0.3f, 0.5f, 25, 10f, false, true);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.wrongNum);
                }
            });
        });

        isInit = true;
    }

    public void SetNum(Sprite spr, int num)
    {
        if (!isInit)
        {
            Init();
        }

        this.num = num;
        num_SR.sprite = spr;
    }
}
