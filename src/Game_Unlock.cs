/*
 * Unlock panel singleton that shows the remaining play chances. Its setup in Start may run early
 * from OnEnable, and isInit makes sure the buttons get their listeners only once. Setup finds the
 * buttons and both language hints by child name and shows the one matching DontDestory.Iszh. Each
 * enable updates the two chance icons and the number from SaveReadInfo's leftChance and listens
 * for pay status, closing the panel once payment succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
public class Game_Unlock : MonoSingleton<Game_Unlock>
{
    public Image[] myChanceIcon;//0:局 1:张
    public Text myChanceNum;//每日可游戏次数文本
    public Sprite[] usedChanceIcon;//用过的次数图片
    public Sprite[] unUsedChanceIcon;//没用过的次数图片


    public Button close_Btn;
    [HideInInspector]//中
    public Button buy_btn;
    [HideInInspector]//英语模式only
    public Button back_Btn;
    /// <summary>
    /// SetChance overwrites this from saved data on every enable; the starting 2 holds only before
    /// that.
    /// </summary>
    public int leftPlayChance = 2;//剩余可玩次数

    bool isInit;

    //此类在Game中动态生成 Start方法在OnEnable中被调用
    private void Start()
    {
        // Unity still calls Start after OnEnable has run it; the listeners are added once.
        if (isInit) return;

        buy_btn = FindHelper.FindChild<Button>(transform, "buy_Btn");
        back_Btn = FindHelper.FindChild<Button>(transform, "next_Btn");

        Transform hint_Z = FindHelper.FindChild(transform, "hint_z");
        Transform hint_E = FindHelper.FindChild(transform, "hint_e");
        hint_Z.gameObject.SetActive(DontDestory.Iszh);
        hint_E.gameObject.SetActive(!DontDestory.Iszh);
        //获得剩余次数
        Transform hint_Child = DontDestory.Iszh ? hint_Z : hint_E;
        hint_Child.gameObject.SetActive(true);
        myChanceNum = hint_Child.GetComponentInChildren<Text>();

        buy_btn.onClick.AddListener(() =>
        {
            //通知game_buy界面是从这个界面切换的，（因为从锁定界面过来的也一样要执行close_Btn的逻辑）
            MonoSingleton<Game>.Instance.buy_Panel.GetComponent<Game_Buy>().needShowUnlock = true;

            // Hides this panel at once, and the buy panel's close button later scales it back in
            // through needShowUnlock.
            this.gameObject.SetActive(false);
            MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, true);
        });
        back_Btn.onClick.AddListener(CloseUnlockPanel);
        close_Btn.onClick.AddListener(CloseUnlockPanel);
        isInit = true;
    }
    private void OnEnable()
    {
        if (!isInit)
        {
            Start();
        }
        SetChance();
        MonoSingleton<MyEvent>.Instance.InitPayed += InitPay;
    }
    private void OnDisable()
    {
        MonoSingleton<MyEvent>.Instance.InitPayed -= InitPay;
    }
    private void InitPay(bool isPayed)
    {
        //如果是在显示shortTrial页面期间则关闭
        if (isPayed && this.gameObject.activeSelf)
        {
            CloseUnlockPanel();
        }
    }

    /// <summary>
    /// 关闭解锁窗口
    /// </summary>
    public void CloseUnlockPanel()
    {
        MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.unlock_Panel, false);
    }

    /// <summary>
    /// 设置剩余游戏模式次数(刷新图片和文字)
    /// </summary>
    public void SetChance()
    {
        // A negative leftChance is clamped to 0. Values above 2 match no case and leave the icons
        // and text as they were, e.g. leftChance 3 keeps whatever was last shown.
        leftPlayChance = MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance < 0 ? 0 : MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance;
        switch (leftPlayChance)
        {
            case 2:
                myChanceIcon[0].sprite = unUsedChanceIcon[0];
                myChanceIcon[1].sprite = unUsedChanceIcon[1];
                myChanceNum.text = "2";
                break;
            case 1:
                myChanceIcon[0].sprite = unUsedChanceIcon[0];
                // Icon 1 turns to used first, at one chance left, and icon 0 only at zero.
                myChanceIcon[1].sprite = usedChanceIcon[1];
                myChanceNum.text = "1";
                break;
            case 0:
                myChanceIcon[0].sprite = usedChanceIcon[0];
                myChanceIcon[1].sprite = usedChanceIcon[1];
                myChanceNum.text = "0";
                break;
            default:
                break;
        }

    }


}
