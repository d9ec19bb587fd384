/*
 * Runs the first-play tutorial that walks the player from the repair station into the game room,
 * back out, and up to floor 2's furniture. If the saved beginnerLead flag is false, it re-enables
 * the buy button and destroys itself and the hint hand. Otherwise it subscribes to the MyEvent
 * scene events and starts by scrolling the floor list toward the first floor item. Each handler
 * compares DontDestory's lastSceneName or nextSceneName with one target scene, so one set of
 * handlers drives every step. DoneLead clears the saved flags, unsubscribes the handlers and lifts
 * every lock the lead set.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导
/// </summary>
public class BeginnerLead : MonoSingleton<BeginnerLead>
{
    /// <summary>
    /// 出维修站场景UI
    /// </summary>
    public ScrollRect scrollRect;
    public RectTransform content;
    /// <summary>
    /// HintOutClinic points at floorItems[0] and LoadSceneDone unlocks floorItems[1], so the list
    /// needs at least two entries in that order.
    /// </summary>
    public List<ClinicOut_FloorItem> floorItems = new List<ClinicOut_FloorItem>();

    /// <summary>
    /// 引导按钮的手
    /// </summary>
    public HintHand hintHand;
    /// <summary>
    /// 出维修室按钮
    /// </summary>
    public Transform backBtn;

    /// <summary>
    /// 引导1楼家具时需要跳转至家具一栏
    /// </summary>
    public BanshiTitle_Furniture banshiTitle_Furniture;
    /// <summary>
    /// 第一次引导拖出家具时的遮罩
    /// </summary>
    public GameObject furnitureLeadMask;
    /// <summary>
    /// 如果在第二层引导，且第二层有遮罩，只需要十进制在第一次引导遮罩上即可
    /// </summary>
    public GameObject furnitureLeadMask2;
    /// <summary>
    /// 第一次引导拖出家具时的背景阴影的触发，第二次之后只需背景可触发即可不需遮罩
    /// </summary>
    public GameObject furnitureLeadMaskColl;
    /// <summary>
    /// 显示金币的UI
    /// </summary>
    public GameObject coinObj;

    /// <summary>
    /// Move tween of the drag hint; it is killed before each repeat and in EndDragHint so an old
    /// move does not keep pulling the hand.
    /// </summary>
    private Tweener hintHandMoveTween;
    private Coroutine dragHintCoro;

    private void Start()
    {
        // 不是首次游戏，直接销毁引导
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead == false)
        {
            MonoSingleton<MyUI>.Instance.buyBtn.gameObject.SetActive(true);
            Destroy(hintHand.gameObject);
            Destroy(this.gameObject);
            return;
        }

        // These three handlers stay attached until DoneLead removes them.
        MonoSingleton<MyEvent>.Instance.GetMyData += GetMyData;
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += LoadSceneDone;
        MonoSingleton<MyEvent>.Instance.CloseLoading += CloseLoading;
        coinObj.SetActive(false);
        HintOutClinic();
    }

    /// <summary>
    /// 首次进入游戏引导场景切换
    /// </summary>
    private void GetMyData()
    {
        // Decides by the scene about to load: going into ClinicGame records redEyes as the
        // sickness to unlock, saves at once, then stops and hides the click hint.
        if (MonoSingleton<DontDestory>.Instance.nextSceneName == SceneNameType.ClinicGame)
        {
            // 第一次进入游戏，引导第二种病，引导一次后保存为第一种要解锁的病
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.justUnlockSickType = RenSickType.redEyes;
            MonoSingleton<SaveReadInfo>.Instance.CreateJson(null);

            hintHand.StopClickHint();
            hintHand.gameObject.SetActive(false);
        }
        // Going into Floor2 only stops and hides the hand; nothing is saved.
        if (MonoSingleton<DontDestory>.Instance.nextSceneName == SceneNameType.Floor2)
        {
            // 第一次进入游戏，引导二楼的时候
            hintHand.StopClickHint();
            hintHand.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 进入维修站
    /// </summary>
    private void LoadSceneDone(SceneNameType sceneType)
    {
        // Acts only on the return from ClinicGame to OutClinic: every floor item is locked, then
        // floorItems[1] alone is unlocked and the hand taps the center of its Collider2D bounds.
        if (MonoSingleton<DontDestory>.Instance.lastSceneName == SceneNameType.ClinicGame && sceneType == SceneNameType.OutClinic)
        {
            // 首次玩游戏，游戏室生病了，进入维修站场景
            for (int i = 0; i < floorItems.Count; i++)
            {
                floorItems[i].canClick = false;
            }
            floorItems[1].canClick = true;
            hintHand.transform.position = floorItems[1].GetComponent<Collider2D>().bounds.center;
            hintHand.gameObject.SetActive(true);
            hintHand.ClickHint();
        }
    }

    /// <summary>
    /// 关闭Loading
    /// </summary>
    private void CloseLoading(SceneNameType sceneType)
    {
        // After loading closes on Floor2 coming from OutClinic, furniture title 1 opens, the back
        // button and camera are disabled, and the hand, mirrored by the -1 x scale, taps the
        // furniture button.
        if (MonoSingleton<DontDestory>.Instance.lastSceneName == SceneNameType.OutClinic && sceneType == SceneNameType.Floor2)
        {
            // 从维修站引导进二楼
            banshiTitle_Furniture.SwitchTitle(1);
            backBtn.gameObject.SetActive(false);

            MonoSingleton<MoveCam>.Instance.SetCanUse(false);
            hintHand.transform.position = MonoSingleton<Banshi_Furniture>.Instance.furniture_Btn.transform.position;
            hintHand.transform.localScale = new Vector3(-1, 1, 1);
            hintHand.gameObject.SetActive(true);
            hintHand.ClickHint();

            furnitureLeadMaskColl.SetActive(true);
            MonoSingleton<FurnitureHintPanel>.Instance.furnitureHintBtn.interactable = false;
        }
        if (MonoSingleton<DontDestory>.Instance.lastSceneName == SceneNameType.OutClinic && sceneType == SceneNameType.ClinicGame)
        {
            // 回到游戏室，需隐藏back按钮
            backBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 维修站场景，引导去2楼
    /// </summary>
    public void HintOutClinic()
    {
        // Jumps the list to y 1063 with scrolling off and locks every floor except index 0. After
        // 2 s it scrolls linearly to y 2439 over 3 s, and 0.5 s later the hand appears on
        // floorItems[0], about 5.5 s after the call.
        content.anchoredPosition = new Vector2(0, 1063);
        scrollRect.enabled = false;
        for (int i = 1; i < floorItems.Count; i++)
        {
            floorItems[i].canClick = false;
        }
        DOVirtual.DelayedCall(2, () =>
        {
            content.DOAnchorPosY(2439, 3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                DOVirtual.DelayedCall(0.5f, () =>
                {
                    hintHand.transform.position = floorItems[0].transform.position;
                    hintHand.gameObject.SetActive(true);
                    hintHand.ClickHint();
                });
            });
        });
    }

    /// <summary>
    /// 完成引导
    /// </summary>
    public void DoneLead()
    {
        // Clearing both flags and saving makes the next Start take the early return and destroy
        // the lead.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame = false;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead = false;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson(null);

        scrollRect.enabled = true;
        MonoSingleton<MyEvent>.Instance.GetMyData -= GetMyData;
        MonoSingleton<MyEvent>.Instance.LoadSceneDone -= LoadSceneDone;
        MonoSingleton<MyEvent>.Instance.CloseLoading -= CloseLoading;
        MonoSingleton<FurnitureHintPanel>.Instance.furnitureHintBtn.interactable = true;
        furnitureLeadMask.SetActive(false);
        furnitureLeadMask2.SetActive(false);
        furnitureLeadMaskColl.SetActive(false);
        backBtn.gameObject.SetActive(true);
        for (int i = 0; i < floorItems.Count; i++)
        {
            floorItems[i].canClick = true;
        }

        MonoSingleton<MyUI>.Instance.buyBtn.gameObject.SetActive(true);
        coinObj.SetActive(true);
    }

    /// <summary>
    /// Restarting stops the previous loop first, so only one drag hint runs at a time.
    /// </summary>
    public void StartDragHint(Vector3 startPos, Vector3 endPos)
    {
        if (dragHintCoro != null)
        {
            CoroutineUtils.StopCorounine_z(dragHintCoro);
        }
        dragHintCoro = CoroutineUtils.StartCoroutine_z(DragHintIEnumer(startPos, endPos));
    }

    public void EndDragHint()
    {
        if (dragHintCoro != null)
        {
            CoroutineUtils.StopCorounine_z(dragHintCoro);
        }
        hintHandMoveTween.Kill();
        hintHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each pass puts the hand at startPos, presses after 0.2 s, moves to endPos after a 0.5 s
    /// delay, then lifts after 0.3 s and hides; the next pass starts time + 2 s later.
    /// </summary>
    IEnumerator DragHintIEnumer(Vector3 startPos, Vector3 endPos)
    {
        while (true)
        {
            hintHand.gameObject.SetActive(true);
            hintHandMoveTween.Kill();
            hintHand.transform.position = startPos;
            hintHand.HandsDown(0.2f, false);

            // The hand moves at 2 world units per second: a distance of 4 gives a 2 s move ending
            // 2.5 s into the pass, with the next pass at 4 s.
            float time = Vector2.Distance(startPos, endPos) / 2;
            hintHandMoveTween = hintHand.transform.DOMove(endPos, time).SetEase(Ease.InOutSine).SetDelay(0.5f).OnComplete(() =>
            {
                hintHand.HandsUp(0.3f, () =>
                {
                    hintHand.gameObject.SetActive(false);
                });
            });

            yield return new WaitForSeconds(time + 2);
        }
    }
}
