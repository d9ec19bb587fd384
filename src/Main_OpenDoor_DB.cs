/*
 * A door that opens on the first tap and leads to another scene on the next. Start caches the
 * armature, the closed animation name, the DoorType data and the scene the door belongs to. A tap
 * while the door is open loads doorType.nextSceneNameType. A tap while it is closed fades in the
 * open animation and plays a sound. Either way, the tap leaves the door marked as open.
 */
using DG.Tweening;
using DragonBones;
using Spine.Unity;
using TMPro;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Main_OpenDoor_DB : TouchItem {
    public string openDoorName;
    /// <summary>
    /// closeDoorName is read at Start from the last animation name, so the door's pose at that
    /// moment counts as its closed animation.
    /// </summary>
    private string closeDoorName;
    private UnityArmatureComponent UAC;
    private DoorType doorType;
    private SceneNameType nowSceneName;

    private void Start() {
        UAC = GetComponentInChildren<UnityArmatureComponent>();

        closeDoorName = UAC.animation.lastAnimationName;
        //此门是否打开
        doorType = GetComponent<DoorType>();
        nowSceneName = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;

        MyOnTouchClick.AddListener(() => {
            OpenDoor();
        });

        // Every load restores the default open state, with its pose in this door's own scene.
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) => {
            // The open flag is reset on every scene load, but the pose is only replayed when the
            // loaded scene is this door's own scene.
            doorType.isDoorOpen = doorType.defaultIsOpen;
            if(nameType == nowSceneName) {
                UAC.animation.Play(doorType.isDoorOpen ? openDoorName : closeDoorName, 1);
            }
        };
    }

    /// <summary>
    /// 开门
    /// </summary>
    public void OpenDoor() {
        if(doorType.isDoorOpen) {
            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(doorType.nextSceneNameType, true);
        }
        else {
            UAC.animation.FadeIn(openDoorName).playTimes = 1;
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openDoor, true);
        }

        // This is set after the check, so the first tap on a closed door only opens it, and only a
        // second tap loads the next scene.
        doorType.isDoorOpen = true;
    }

}
