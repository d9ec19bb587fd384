/*
 * Runs the loading screen each time it is enabled outside the scene named Start. It stops all
 * sound, then after delayTime-0.5 seconds saves first-run data, enables the next scene and raises
 * LoadSceneDone. At delayTime it hides the mask, may refill play chances, raises CloseLoading and
 * disables itself, so the next enable starts over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;
using UnityEngine.Purchasing;

public class Loading : MonoBehaviour
{
    [Header("延迟几秒跳转 需要两秒后存数据，至少2.5秒跳场景")]
    public float delayTime = 3f;

    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name != "Start")
        {

            Debug.LogError("Loading-------1");

            MonoSingleton<AudioManager>.Instance.StopAllSound();

            Debug.LogError("Loading-------2");

            // With the default of 3, this fires at 2.5 s, half a second before the mask is hidden,
            // so the next scene is already in place behind it.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
           {
               if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame)
               {
                   MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame = false;
                   MonoSingleton<SaveReadInfo>.Instance.CreateJson();
               }

               MonoSingleton<DontDestory>.Instance.EnableScene(MonoSingleton<DontDestory>.Instance.nextSceneName);

               MonoSingleton<MyEvent>.Instance._LoadSceneDone(MonoSingleton<DontDestory>.Instance.nextSceneName);

           }, delayTime - 0.5f));

            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {

                MonoSingleton<MyGlobal>.Instance.LoadingMask.gameObject.SetActive(false);

                if (!MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame
                && MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum != SceneNameType.OutClinic)
                {
                    if (!Buy.Instance.Payed)
                    {
                        // For players who have not paid, chances refill to MyConst.playChance only
                        // once they are used up and nextChanceTime has passed.
                        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance <= 0
                      && MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime < DateTime.Now)
                        {
                            MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance = MyConst.playChance;
                        }
                    }
                }
                MonoSingleton<MyEvent>.Instance._CloseLoading(MonoSingleton<DontDestory>.Instance.nextSceneName);
                CloseLoading();

            }, delayTime));
        }
    }

    private void CloseLoading()
    {
        gameObject.SetActive(false);
    }

}
