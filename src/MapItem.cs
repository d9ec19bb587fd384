/*
 * Game icon on the big map. Downloadable items bob up and down forever, while the others have
 * their collider turned off so they can't be clicked. A click that was not a drag opens the store
 * address found under itemName in MyGameAdress.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 大地图上的游戏图标,点击打开对应的商店页面
/// </summary>
public class MapItem : MonoBehaviour {
    public string itemName;
    public bool isDownload;
    private void Start()
    {
        if (isDownload)
        {
            transform.DOLocalMoveY(transform.localPosition.y + 0.3f, 0.8f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            return;
        }
        GetComponent<Collider>().enabled = false;
    }
    private void OnMouseUpAsButton()
    {
        if (MonoSingleton<BigMap>.Instance.startRefPos != MonoSingleton<BigMap>.Instance.nowRefPos)
        {
            return;
        }
        if (Application.identifier.EndsWith(".huawei"))
        {
            DontDestory.OpenMarket(MyGameAdress.MyAdress[itemName].android);
            return;
        }
        Application.OpenURL(MyGameAdress.MyAdress[itemName].android);
    }
}
