/*
 * Clicking returns from the big map to the scene, unless the press dragged the map between down
 * and up.
 */
using UnityEngine;
using UnityEngine.UI;
public class BM_Back : MonoBehaviour {
    private void OnMouseUpAsButton()
    {
        if (MonoSingleton<BigMap>.Instance.startRefPos != MonoSingleton<BigMap>.Instance.nowRefPos)
        {
            return;
        }
        MonoSingleton<BigMap>.Instance.BackToScene();
    }
}
