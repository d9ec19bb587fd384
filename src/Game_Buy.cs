/*
 * Runs the buy panel. Start finds the close, buy and restore buttons by name; buy and restore go
 * to the BuyContrl in a parent. Closing goes back to the panel that opened this one, using the
 * needShowUnlock and needShowLock flags that Game_Unlock and Game_Lock set before showing it; with
 * neither set it just scales out. While enabled it listens to the purchase and pay-status events
 * and closes on success.
 */
using UnityEngine;
using UnityEngine.UI;
public class Game_Buy:MonoBehaviour
{
    Button close_Btn;
    Button buy_Btn;
    Button ResetBuy_Btn;
    Text price_Txt, hint_Text;
    public bool needShowUnlock;//如果是从unlock界面过来 则关闭后显示unlock
    public bool needShowLock;//如果是从lock界面过来 则关闭后显示lock
    //初始化 
    void Start()
    {
        close_Btn = FindHelper.FindChild<Button>(transform, "Close_Btn");
        buy_Btn = FindHelper.FindChild<Button>(transform, "Buy_Btn");
        ResetBuy_Btn = FindHelper.FindChild<Button>(transform, "Resetbuy_Btn");

        close_Btn.onClick.AddListener(() => {
            if (needShowUnlock)
            {
                // The flag is cleared before switching, so a later close that starts somewhere
                // else doesn't come back here.
                needShowUnlock = false;
                // Turns off at once with no tween, then scales the unlock panel in; ShowHideObj
                // keeps the mask on for it.
                this.gameObject.SetActive(false);
                MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.unlock_Panel, true);
                return;
            }
            if (needShowLock)
            {
                needShowLock = false;
                this.gameObject.SetActive(false);
                // The lock panel is turned on without ShowHideObj, so the mask is switched off by
                // hand.
                MonoSingleton<Game>.Instance.darkMask02.SetActive(false);
                MonoSingleton<Game>.Instance.lock_Panel.SetActive(true);
                return;
            }
            CloseBuyPanel();
        });
        buy_Btn.onClick.AddListener(() => {
            GetComponentInParent<BuyContrl>().BuyFullVersion();
        });
        ResetBuy_Btn.onClick.AddListener(() => {
            GetComponentInParent<BuyContrl>().RecoverPay();
        });

    }

    /// <summary>
    /// 接收购买成功消息关闭窗口
    /// </summary>
    /// <param name="isPayed">是否购买</param>
    private void InitPay(bool isPayed)
    {
        // The activeSelf check skips the close when this panel is already hidden.
        if (isPayed&&this.gameObject.activeSelf)
        {
           CloseBuyPanel();
        }
    }
    /// <summary>
    /// 具体关闭购买窗口方法，因为接收到购买成功消息(InitPay(bool isPayed))时要调用关闭方法所以封装起来
    /// </summary>
    void CloseBuyPanel()
    {
        MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, false);
    }
    private void OnEnable()
    {
        MonoSingleton<MyEvent>.Instance.BuyFullVersion += CloseBuyPanel;
        MonoSingleton<MyEvent>.Instance.InitPayed += InitPay;
    }
    private void OnDisable()
    {
        MonoSingleton<MyEvent>.Instance.BuyFullVersion -= CloseBuyPanel;
        MonoSingleton<MyEvent>.Instance.InitPayed -= InitPay;
    }
}
