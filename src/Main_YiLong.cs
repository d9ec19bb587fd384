/*
 * Checks once per second whether this object is inside the main camera's horizontal view. When it
 * is armed and inside the view, it shows the armature, plays "hd" once and disarms. When disarmed,
 * it waits for the animation to finish, then hides the armature and re-arms once the object is
 * outside the view. canPlay starts false, so an object that begins on screen will not play until
 * it has left the view once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.Events;
using Spine;
using AnimationState = Spine.AnimationState;
using TMPro;
using UnityEngine.UI;
using TouchScript.Gestures;

public class Main_YiLong : MonoBehaviour {
    public UnityArmatureComponent UAC;

    private bool canPlay = false;
    IEnumerator Start() {
        while(true) {
            yield return new WaitForSeconds(1f);

            if(canPlay) {
                //在左边
                if(Camera.main.ViewportToWorldPoint(Vector3.zero).x < transform.position.x) {
                    //在右边
                    if(Camera.main.ViewportToWorldPoint(Vector3.one).x > transform.position.x) {
                        canPlay = false;
                        UAC.gameObject.SetActive(true);
                        UAC.animation.Play("hd", -1).playTimes = 1;
                    }
                }
            }
            else {
                // While "hd" is still playing, re-arming is skipped, so leaving the view
                // mid-animation does not cut it short.
                if(UAC.animation.isPlaying) {
                    continue;
                }

                //不在左边  不在右边
                if(Camera.main.ViewportToWorldPoint(Vector3.zero).x > transform.position.x || Camera.main.ViewportToWorldPoint(Vector3.one).x < transform.position.x) {
                    canPlay = true;
                    UAC.gameObject.SetActive(false);
                }
            }
            
        }
    }

}
