/*
 * Makes a sprite blink at random while enabled, swapping eye_SR to the closed sprite for 0.2
 * seconds and then back.
 */
using System.Collections;
using UnityEngine;

public class EyeBlink : MonoBehaviour
{
    public SpriteRenderer eye_SR;

    public Sprite closeEye_Spr;

    private Sprite openEye_Spr;

    private bool isInited;

    private void Init()
    {
        // The open sprite is captured only on the first enable, so a disable in the middle of a
        // blink cannot make the closed sprite count as the open one.
        openEye_Spr = eye_SR.sprite;
        isInited = true;
    }

    private void OnEnable()
    {
        if (!isInited)
        {
            Init();
        }
        StartCoroutine(Blink());
    }

    private IEnumerator Blink()
    {
        while (true)
        {
            // With ints, Random.Range excludes 4, so results 1–3 out of 0–3 give a 2–4 second wait
            // three times in four. A 0 makes the eye blink again right after the 0.2 second
            // reopen.
            if (Random.Range(0, 4) > 0)
            {
                yield return new WaitForSeconds(Random.Range(2f, 4f));
            }
            eye_SR.sprite = closeEye_Spr;
            yield return new WaitForSeconds(0.2f);
            eye_SR.sprite = openEye_Spr;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
