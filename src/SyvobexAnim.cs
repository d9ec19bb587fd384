/*
 * Plays a chain of DragonBones armature animations. PlayAnim starts the first one after a
 * 0.1-second delay, and each COMPLETE handler hides its armature and starts the next; the last one
 * hides this object and raises animFinished. InitAnim wires the handlers once and is called from
 * both Start and PlayAnim, so the chain is ready either way.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class SyvobexAnim : MonoSingleton<SyvobexAnim>
{
    public UnityArmatureComponent UAC_paopaoqiu;
    public UnityArmatureComponent UAC_qiu;
    public UnityArmatureComponent UAC_paopaotu;
    public UnityArmatureComponent UAC_papoword;
    public UnityEvent animFinished;
    bool isInit;



    private void Start()
    {
        InitAnim();
    }


    void InitAnim()
    {
        if (isInit) return;
        // Adds an AudioListener when the scene has none, so the AudioSource enabled in PlayAnim
        // can be heard.
        if (!FindObjectOfType<AudioListener>())
            gameObject.AddComponent<AudioListener>();

        UAC_qiu.gameObject.SetActive(false);
        UAC_paopaotu.gameObject.SetActive(false);
        UAC_papoword.gameObject.SetActive(false);
        UAC_paopaoqiu.AddEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_paopaoqiu.gameObject.SetActive(false);
            UAC_paopaotu.gameObject.SetActive(true);
            UAC_paopaotu.animation.Play("hd", -1).playTimes = 1;
        });
        UAC_qiu.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_qiu.gameObject.SetActive(false);
        });

        UAC_paopaotu.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_paopaotu.gameObject.SetActive(false);
            UAC_papoword.gameObject.SetActive(true);
            UAC_papoword.animation.Play("hd", -1).playTimes = 1;
        });

        UAC_papoword.AddDBEventListener(EventObject.COMPLETE, (type, eventObject) =>
        {
            UAC_papoword.gameObject.SetActive(false);
            gameObject.SetActive(false);
            animFinished.Invoke();
        });
        isInit = true;

    }

    public void PlayAnim()
    {
        InitAnim();
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            UAC_paopaoqiu.gameObject.SetActive(true);
            var animState = UAC_paopaoqiu.animation.Play("hd_1", -1);

            GetComponent<AudioSource>().enabled = true;
            // Setting playTimes to 1 makes each animation run once, so COMPLETE fires once per
            // stage.
            animState.playTimes = 1;
        }
        , 0.1f));
    }

    /// <summary>
    /// Waits 1.17 seconds, then shows UAC_qiu and plays it once; its COMPLETE handler hides it
    /// again.
    /// </summary>
    IEnumerator PlayPaopaotu()
    {
        yield return new WaitForSeconds(1.17f);
        UAC_qiu.gameObject.SetActive(true);
        UAC_qiu.animation.Play("hd", -1).playTimes = 1;
    }

}
