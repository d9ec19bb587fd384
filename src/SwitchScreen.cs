/*
 * Each click advances nowIndex through screenSprs, wrapping to 0 after the last entry, and shows
 * that sprite. A null entry clears the screen sprite and turns eye_Obj on instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 切换显示器内容
/// </summary>
public class SwitchScreen : MyCollButton
{
    public SpriteRenderer screen_SR;
    /// <summary>
    /// 检查眼睛时显示
    /// </summary>
    public GameObject eye_Obj;
    /// <summary>
    /// 显示器内容库
    /// </summary>
    public List<Sprite> screenSprs = new List<Sprite>();
    /// <summary>
    /// 要显示哪一张
    /// </summary>
    public int nowIndex;

    private void Start()
    {
        OnMouseClick.AddListener(() =>
        {
            ChangeScreen();
        });

        if (eye_Obj)
        {
            eye_Obj.SetActive(false);
        }
        // eye_Obj stays hidden here even when the starting entry is null.
        screen_SR.sprite = screenSprs[nowIndex];
    }

    private void ChangeScreen()
    {
        nowIndex++;
        if (nowIndex >= screenSprs.Count)
        {
            nowIndex = 0;
        }
        if (eye_Obj)
        {
            eye_Obj.SetActive(screenSprs[nowIndex] == null);
        }
        screen_SR.sprite = screenSprs[nowIndex];
    }
}
