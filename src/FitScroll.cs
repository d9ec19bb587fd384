/*
 * Lays out a row of child items in a RectTransform. Fit sets the row width from the child count,
 * and from the children's widths when isSizeDeltaDis is on. AddCharacter and RemoveCharacter shift
 * every other child's Goods.endPos to open or close a gap and tween each child there. Spacing
 * settings come from the BanShi singleton, which is also told about each add and remove. Pressing
 * the row stops camera moving and calls BanShi.CloseBanshi_Coro; releasing lets the camera move
 * again.
 */
using UnityEngine;
using DG.Tweening;
public class FitScroll : MonoBehaviour {

    RectTransform rect;
    float defaultLocalY;
    private void Start()
    {
        rect = GetComponent<RectTransform>();
        Fit();
        // Read after Fit, and every later endPos uses this y; Start expects at least one child.
        defaultLocalY = transform.GetChild(0).localPosition.y;
    }
    /// <summary>
    /// 自动Size
    /// </summary>
	public void Fit () {
        // With isSizeDeltaDis the width is the sum of the child widths plus a doubled spacing for
        // each gap and both edges; e.g. 3 children 100 wide with spacing 10 give 300 + 4*20 = 380.
        // Otherwise each child counts as twice the spacing, plus 0.4, so 3 children give 60.4.
        float width = 0;
        if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                width += transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.x;
            }
            width += (transform.childCount + 1) * MonoSingleton<BanShi>.Instance.characterSpacingInBanshi * 2;
        }
        else
        {
            width = transform.childCount * MonoSingleton<BanShi>.Instance.characterSpacingInBanshi * 2 + 0.4f/*底部扩出来一点*/;
        }
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }

    public void RemoveCharacter(Transform charaTf)
    {
        // Children left of the removed item move right and those right of it move left, closing
        // the gap from both sides. If the removed item is still a child, its endPos equals itself
        // and neither branch moves it.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform nowChildTf = transform.GetChild(i);
            Vector2 charaRect = charaTf.GetComponent<RectTransform>().sizeDelta;
            RectTransform nowChildRect = nowChildTf.GetComponent<RectTransform>();
            Goods nowChildGoods = nowChildTf.GetComponent<Goods>();
            // Stops the child's running move before a new one is aimed at the updated endPos.
            nowChildGoods.KillTweens();
            if (nowChildGoods.endPos.x < charaTf.GetComponent<Goods>().endPos.x)
            {
                if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
                {
                    // E.g. removed width 100, spacing 10: a child at endPos.x -60 moves to -60 +
                    // 50 + 10 = 0.
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x + charaRect.x / 2 + MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);

                }
                else
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x +MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);
                }
                nowChildGoods.move_Tween = nowChildRect.DOAnchorPos(nowChildTf.GetComponent<Goods>().endPos, 0.3f);
            }
            else if (nowChildGoods.endPos.x > charaTf.GetComponent<Goods>().endPos.x)
            {   if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x - charaRect.x / 2 - MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);

                }
                else
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x - MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);
                }
                nowChildGoods.move_Tween = nowChildRect.DOAnchorPos(nowChildTf.GetComponent<Goods>().endPos, 0.3f);
            }

        }
        // Fit counts the children present now, so the width shrinks only once the removed item is
        // no longer a child.
        Fit();
        MonoSingleton<BanShi>.Instance.onCharacterOutBanshi?.Invoke(charaTf.GetComponent<Character>());
    }
    public void AddCharacter(Transform charaTf)
    {
        // Snaps the new item to the row's y; its Goods.endPos is taken as the point where the gap
        // opens.
        charaTf.localPosition = new Vector3(charaTf.localPosition.x, defaultLocalY, 0);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform nowChildTf = transform.GetChild(i);
            Vector2 charaRect = charaTf.GetComponent<RectTransform>().sizeDelta;
            RectTransform nowChildRect = nowChildTf.GetComponent<RectTransform>();
            Goods nowChildGoods = nowChildTf.GetComponent<Goods>();
            nowChildGoods.KillTweens();
            // Works the opposite way to RemoveCharacter: children left of the new item move left
            // and those right of it move right; one at the same x stays put.
            if (nowChildGoods.endPos.x < charaTf.GetComponent<Goods>().endPos.x)
            {
                if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
                {
                    // E.g. new width 100, spacing 10: a child at -60 moves to -60 - 50 - 10 =
                    // -120.
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x-charaRect.x/2 - MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);

                }
                else
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x -  MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);
                }
                nowChildGoods.move_Tween = nowChildRect.DOAnchorPos(nowChildTf.GetComponent<Goods>().endPos, 0.3f);
            }
            else if (nowChildGoods.endPos.x > charaTf.GetComponent<Goods>().endPos.x)
            {   if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x +charaRect.x/2 + MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);

                }
                else
                {
                    nowChildGoods.endPos = new Vector2(nowChildGoods.endPos.x + MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, defaultLocalY);
                }
                nowChildGoods.move_Tween = nowChildRect.DOAnchorPos(nowChildTf.GetComponent<Goods>().endPos, 0.3f);
            }

        }
        Fit();
        // Tells BanShi listeners which Character joined, after the new layout has been started.
        MonoSingleton<BanShi>.Instance.onCharacterInBanshi?.Invoke(charaTf.GetComponent<Character>());
    }
    private void OnMouseDown()
    {
        MonoSingleton<MoveCam>.Instance.SetCanUse(false);
        MonoSingleton<BanShi>.Instance.CloseBanshi_Coro();
    }
    private void OnMouseUp()
    {
        MonoSingleton<MoveCam>.Instance.canUse = true;
        MonoSingleton<BanShi>.Instance.CloseBanshi_Coro();
    }



}
