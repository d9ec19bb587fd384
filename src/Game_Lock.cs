/*
 * Shows a countdown to the saved nextChanceTime. On enable CountDown gets the time left, and each
 * tick writes hh:mm:ss into time_Text. When the countdown ends, leftChance is set back to
 * MyConst.playChance and the panel hides. The back button loads the OutClinic scene, and the lock
 * button opens the buy panel flagged to come back here.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Game_Lock : MonoBehaviour
{
    CountDown myCountDown;
    public Text time_Text;
    public Button back_Btn, lock_Btn;

    //初始化 
    void Awake()
    {
        myCountDown = GetComponent<CountDown>();
        myCountDown.onSetTextValue.AddListener(() =>
        {
            // {0:00} pads each part to two digits, e.g. 1 h 5 min 9 s shows 01:05:09.
            time_Text.text = string.Format("{0:00}", myCountDown.leftHours) + ":"
    + string.Format("{0:00}", myCountDown.leftMinutes) + ":" + string.Format("{0:00}", myCountDown.leftSeconds);
        });
        myCountDown.onCountDownFinished.AddListener(() =>
        {
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance = MyConst.playChance;
            gameObject.SetActive(false);
        });
        back_Btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            MonoSingleton<DontDestory>.Instance.sceneNameLayer.Clear();
            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(SceneNameType.OutClinic, false);
        });
        lock_Btn.onClick.AddListener(() =>
        {
            // Sets the flag before showing the buy panel, so closing that panel turns this one
            // back on.
            MonoSingleton<Game>.Instance.buy_Panel.GetComponent <Game_Buy>().needShowLock = true;
            gameObject.SetActive(false);
            MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, true);
        });
    }
    private void InitPay(bool isPayed)
    {
        if (isPayed && this.gameObject.activeSelf)
        {
            MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.lock_Panel, false);
        }
    }
    private void OnEnable()
    {
        System.TimeSpan rightTimeSpan;
        // Works out the span from now until nextChanceTime, and CountDown starts from it on every
        // enable.
        TimeTool.GetLeftTime(MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime,TimeTool.GetNowTime(), out rightTimeSpan);
        myCountDown.GetCountTime(rightTimeSpan);
        // SetIgnoreUI(true) is paired with false in OnDisable, so it holds only while this panel
        // is active.
        MonoSingleton<MoveCam>.Instance.SetIgnoreUI(true);
        MonoSingleton<MyEvent>.Instance.InitPayed += InitPay;
    }
    private void OnDisable()
    {
        MonoSingleton<MoveCam>.Instance.SetIgnoreUI(false);
        MonoSingleton<MyEvent>.Instance.InitPayed -= InitPay;
    }
}
