/*
 * Runs the reward scene after treatment. InitGame spawns the patient, shows a sparkle effect,
 * slides clapping hands in from both screen edges and plays cheers. Four seconds later the hands
 * slide out and the sparkle hides; half a second after that, the helper hand appears to guide
 * feeding. Once the food is eaten, GameReward_Food calls ShowBalloon, which plays a thanks voice
 * and releases 20 balloons. Each balloon counts once, when it is popped or when it finishes
 * rising; the twentieth count slides in the next button, which shows an interstitial before
 * leaving the scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using int64 = System.Int64;
using uint64 = System.UInt64;
using math = Unity.Mathematics.math;
using quaternion = Unity.Mathematics.quaternion;
using Random = UnityEngine.Random;

public class GameRewardGlobal : MonoSingleton<GameRewardGlobal>, IClinicGame
{

    public Stomach_Hand hand;
    public Clinic_Chara chara;
    public GameReward_Food food;
    public GameObject bulingEffect;
    public List<Transform> lHands = new List<Transform>();
    public List<Transform> rHands = new List<Transform>();
    public GameObject[] balloonObj;
    public List<GameObject> createdBalloons = new List<GameObject>();
    /// <summary>
    /// Counts balloons that were popped or finished rising; it is compared against the 20 balloons
    /// released.
    /// </summary>
    private int finishedBalloons;

    public void InitGame()
    {
        InitChara();
        bulingEffect.SetActive(true);
        Handclap();
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.eyeLiang);
        // The cheer plays one second after the sparkle sound.
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => { 
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.huanhu); }, 1));
    }


    public void eatFood()
    {
        hand.gameObject.SetActive(true);
        hand.InitHand();
    }


    public void Handclap()
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.handclap);
        // Four seconds matches the delay on the hands' exit tweens, so the sparkle hides as the
        // hands leave.
        DOVirtual.DelayedCall(4, () =>
        {
            bulingEffect.SetActive(false);
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                eatFood();
            },0.5f));
            chara.ChangeAnim(RenSickType.none, RenMotionStates.mo, 0.2f,-1);
        });

        for (int i = 0; i < lHands.Count; i++)
        {
            var t = lHands[i];
            var al = FindHelper.FindChild(t, "Alighing");

            // Places the hand so that its Alighing child lands exactly at world x equal to minus
            // HalfScreenWidth_World, whatever the child's offset. With half width 8 and the child
            // 1 left of the hand, the anchor lands at -8 and the hand at -7.
            Vector3 endpos = new Vector3(t.position.x - MonoSingleton<ClinicGameGlobal>.Instance.
                HalfScreenWidth_World - al.position.x, t.position.y, t.position.z);
            
            // Starts each hand 4 units further out, so it can slide in from off screen.
            t.position = endpos - Vector3.right * 4 ;
        
            // Each hand enters over 0.5 seconds after a random delay of up to 0.5 seconds. It is
            // activated only when its tween starts playing, so it stays hidden during the delay.
            t.DOMoveX(endpos.x, 0.5f).SetDelay(Random.Range(0,0.5f)).SetEase(Ease.OutBack).OnPlay(() =>
            {
                t.gameObject.SetActive(true);
            }); 
            // After 4 seconds, each hand slides 4 units back out in 0.3 seconds and is then
            // deactivated.
            t.DOMoveX(endpos.x - 4, 0.3f).SetDelay(4).OnComplete(() =>
            {
                t.gameObject.SetActive(false);
            });
        }
        
        for (int i = 0; i < rHands.Count; i++)
        {
            var t = rHands[i];
            var al = FindHelper.FindChild(t, "Alighing");
            
            // This mirrors the left side: the Alighing anchor lands at plus HalfScreenWidth_World,
            // the right screen edge.
            Vector3 endpos = new Vector3(t.position.x + MonoSingleton<ClinicGameGlobal>.Instance.
                HalfScreenWidth_World - al.position.x, t.position.y, t.position.z);
            
            t.position = endpos + Vector3.right * 4 ;
        
            t.DOMoveX(endpos.x, 0.5f).SetDelay(Random.Range(0,0.5f)).SetEase(Ease.OutBack).OnPlay(() =>
            {
                t.gameObject.SetActive(true);
            });
            
            t.DOMoveX(endpos.x + 4, 0.3f).SetDelay(4).OnComplete(() =>
            {
                t.gameObject.SetActive(false);
            });
        }

    }
    
    public void InitChara()
    {
        Transform renPar = FindHelper.FindChild(transform, "CharaPar");
        chara = MonoSingleton<ClinicGameGlobal>.Instance.CreateSickRen(renPar.position, renPar, true);
        // The fox is shown at scale 1; all others are shown at twice the size.
        switch (MonoSingleton<ClinicGameGlobal>.Instance.sickRen)
        {
            case SickRen.Huli:
                chara.transform.localScale = Vector3.one;
                break;
            default:
                chara.transform.localScale = Vector3.one * 2;
                break;
        }
        chara.ChangeAnim(RenSickType.none, RenMotionStates.kaixin1, 0,-1);
    }

    public void ShowBalloon()
    {
        // Builds the voice name from the lowercase renType, then "Thanks_", then z or e. For
        // example, a renType named Huli in Chinese mode gives huliThanks_z. Enum.Parse throws if
        // no SoundType member has that name.
        string yuyanFloder = "";
        if (DontDestory.Iszh)
        {
            yuyanFloder = "z";
        }
        else
        {
            yuyanFloder = "e";
        }
        MonoSingleton<AudioManager>.Instance.PlaySound(
            (SoundType)System.Enum.Parse(typeof(SoundType), chara.renType.ToString().ToLower()+ "Thanks_" + yuyanFloder));
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.qiqiuUp);
        
        StartCoroutine(CreateBalloon());
    }


    private IEnumerator CreateBalloon()
    {
        // Gives the offset from the camera to the top-right corner of the screen, which is half
        // the visible width and height.
        Vector3 wh_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)) - MonoSingleton<ClinicGameGlobal>.Instance.gameCam.transform.position;
        for (int i = 0; i < 20; i++)
        {
            // Spawns 4 units below the bottom edge, at least 1.5 units inside each side, and 1 to
            // 2 units below this object's z.
            Vector3 endpos = new Vector3(Random.Range(-wh_W.x + 1.5f, wh_W.x - 1.5f), -wh_W.y - 4, Random.Range(transform.position.z - 1, transform.position.z - 2));
            GameObject exItem = MonoSingleton<GameObjectPool>.Instance.CreateObject(balloonObj[Random.Range(0, balloonObj.Length)], endpos,transform);
            var exItemScript = exItem.GetComponent<GameReward_Balloon>();

            // A pop counts the balloon through this listener. The pop kills the rise tween without
            // completing it, so OnComplete cannot count the same balloon a second time.
            exItemScript.onPoolDestory.AddListener(() =>
            {
                FinishedBalloon(exItem);
            });
            // Rises to 4 units above the top edge over 3 to 5 seconds.
            exItemScript.moveTween = exItem.transform.DOMoveY(wh_W.y + 4, Random.Range(3f, 5f)).OnComplete(() =>
            {
                FinishedBalloon(exItem);
                // Cleared as a pop clears it, so the balloon handed out again reports only its new round.
                exItemScript.onPoolDestory.RemoveAllListeners();
            });
            // The list only holds balloons still in play.
            createdBalloons.Add(exItem);
            // Spawns are spaced 0.1 to 0.5 seconds apart, so all 20 balloons are out within about
            // 10 seconds.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
        }
    }

    private void FinishedBalloon(GameObject balloon)
    {
        balloon.SetActive(false);
        createdBalloons.Remove(balloon);
        // The list can empty while balloons are still to come, so the button waits for all 20.
        if (++finishedBalloons >= 20)
        {
            ShowNextBtn();
        }
    }

    public void ShowNextBtn()
    {
        // Finds the button by its child name and slides it in from 3 units right, using the same
        // rule that puts its Alighing anchor on the right screen edge.
        Transform btnTrans = FindHelper.FindChild(transform, "next_Btn");
        Transform al = FindHelper.FindChild(btnTrans, "Alighing");
            
        Vector3 endpos = new Vector3(btnTrans.position.x + MonoSingleton<ClinicGameGlobal>.Instance.
            HalfScreenWidth_World - al.position.x, btnTrans.position.y, btnTrans.position.z);
        btnTrans.position = endpos + Vector3.right * 3;
        btnTrans.gameObject.SetActive(true);
        btnTrans.DOMove(endpos, 0.8f).SetEase(Ease.OutBack);
        
        btnTrans.GetComponent<MyCollButton>().OnMouseClick.AddListener((() =>
        {
            // Both branches act only after the interstitial calls back. When beginnerLead is set,
            // the OutClinic scene loads; otherwise the game is settled and control returns to the
            // clinic step.
            if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead == true)
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(new CallBack((() =>
                {
                    MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(SceneNameType.OutClinic, false);
                })));
            }
            else
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(new CallBack((() =>
                {
                    MonoSingleton<ClinicGameGlobal>.Instance.FinishedGameAndAccount();
                    MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.Clinic);
                })));
            }
        }));
    }
}
