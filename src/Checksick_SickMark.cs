/*
 * Shows the check result as a scale punch plus the child named after the sickness. It then slides
 * in a next button from the right; on click, the button starts the matching cure game directly
 * when the beginner lead flag is set, and after an interstitial ad otherwise.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 显示游戏中对应生病人物界面
/// </summary>
public class Checksick_SickMark : MonoBehaviour
{
    public void ShowSickMark (RenSickType sickType)
    {
        transform.DOPunchScale(new Vector3(0.1f,0.1f,0),0.5f,4,0f);
        // Needs a direct child whose name equals the RenSickType member name.
        transform.Find(sickType.ToString()).gameObject.SetActive(true);
    }

    public void ShowNextBtn ()
    {
        Transform nextBtnTf = FindHelper.FindChild(transform,"next_Btn");
        Transform alighingTf = FindHelper.FindChild(nextBtnTf,"Alighing");
        // Shifts the button so its Alighing child lands at world x equal to HalfScreenWidth_World:
        // button x 2, Alighing x 3 and half width 8.9 give an aim x of 7.9.
        Vector3 aimPos = new Vector3(nextBtnTf.position.x +ClinicGameGlobal.Instance.HalfScreenWidth_World -alighingTf.position.x, nextBtnTf.position.y, nextBtnTf.position.z);
        // Starts 3 units further right and eases in with an overshoot over 0.8 seconds.
        nextBtnTf.position = aimPos + Vector3.right *3;
        nextBtnTf.gameObject.SetActive(true);
        nextBtnTf.DOMove(aimPos, 0.8f).SetEase(Ease.OutBack);

        nextBtnTf.GetComponent<MyCollButton>().OnMouseClick.AddListener(()=> 
        {
            if (SaveReadInfo.Instance.DataInfo.beginnerLead)
            {
                ClinicGameGlobal.Instance.CureSick();
            }
            else
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(new CallBack(() =>
                {
                    ClinicGameGlobal.Instance.CureSick();
                }));
            }

        });
    }
}
