/*
 * Opens the assigned BigMap through ShowBigMap when this object's Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 挂在地图按钮上
/// </summary>
public class BigMap_Btn : MonoBehaviour {
    public BigMap bigMap;
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            bigMap.ShowBigMap();
        });
    }
}
