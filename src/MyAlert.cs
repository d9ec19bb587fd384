/*
 * Builds an alert dialog at run time under this singleton's object. ShowAlertDialog replaces any
 * open dialog with a new canvas holding a dimming mask, a title, a message and a row of buttons,
 * each made through CreateUI. Clicking a button destroys the dialog and passes that button's code
 * to the static CallBack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框：标题、内容，之后每个字符串一个按钮；点按钮后关闭，并用按钮的回答调用 CallBack：
/// 如手机自己的对话框，安卓上是 DialogInterface 的按钮码（第一个 -1，第二个 -2，第三个 -3），其他平台是序号
/// </summary>
public class MyAlert : MonoSingleton<MyAlert>
{
    public static CallBack<int> CallBack;

    private GameObject dialog;

    public void ShowAlertDialog(string[] strs)
    {
        if (dialog != null)
        {
            Destroy(dialog);
        }
        dialog = new GameObject("AlertDialog", typeof(RectTransform));
        dialog.transform.SetParent(transform);
        dialog.AddComponent<Canvas>().sortingOrder = 100;

        CreateUI<Image>("Mask", new Vector2(0, 0), new Vector2(Screen.width, Screen.height)).color = new Color(0, 0, 0, 0.5f);
        CreateUI<Text>("Title", new Vector2(0, 200), new Vector2(1200, 100)).text = strs[0];
        CreateUI<Text>("Message", new Vector2(0, 60), new Vector2(1200, 160)).text = strs[1];

        // 按钮从第三个字符串开始，序号从0开始，排成一行
        int count = strs.Length - 2;
        // strs needs at least two entries, for the title and the message. With exactly two, count
        // is 0 and no button is made.
        for (int i = 0; i < count; i++)
        {
            int index = Application.platform == RuntimePlatform.Android ? -1 - i : i;
            // Centres the row on x = 0. For three buttons x is -420, 0 and 420; for two it is -210
            // and 210.
            float x = (i - (count - 1) / 2f) * 420;
            Button btn = CreateUI<Image>(strs[i + 2], new Vector2(x, -150), new Vector2(380, 120)).gameObject.AddComponent<Button>();
            // index is a fresh local on each pass, so each listener keeps its own code rather than
            // the last one.
            btn.onClick.AddListener(() =>
            {
                // The dialog is gone before CallBack runs. CallBack is static, so whichever
                // handler was set last receives every answer.
                Destroy(dialog);
                CallBack?.Invoke(index);
            });
            Text label = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
            label.transform.SetParent(btn.transform);
            label.rectTransform.anchoredPosition = Vector2.zero;
            label.text = strs[i + 2];
        }
    }

    /// <summary>
    /// Makes a child of the current dialog with the given anchored position and size, and adds the
    /// graphic T to it. dialog must be set first, as ShowAlertDialog does.
    /// </summary>
    private T CreateUI<T>(string name, Vector2 pos, Vector2 size) where T : Graphic
    {
        GameObject obj = new GameObject(name, typeof(RectTransform));
        obj.transform.SetParent(dialog.transform);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.anchoredPosition = pos;
        rt.sizeDelta = size;
        return obj.AddComponent<T>();
    }
}
