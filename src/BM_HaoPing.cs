/*
 * On a click that did not drag the big map, calls GetHighPraise.HighPraise.
 */
using UnityEngine;
using UnityEngine.UI;
public class BM_HaoPing : MonoBehaviour {
    private void OnMouseUpAsButton()
    {
        if (MonoSingleton<BigMap>.Instance.startRefPos != MonoSingleton<BigMap>.Instance.nowRefPos)
        {
            return;
        }
        GetHighPraise.HighPraise();

    }

}
