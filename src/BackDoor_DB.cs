/*
 * The same open-then-leave door, built on a DragonBones armature. Its looks are animations on the
 * child UnityArmatureComponent and its state is on DoorType. OpenDoor is public, so other code can
 * trigger the click path.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(MyCollButton))]
public class BackDoor_DB : BackScene
{
    public string openDoorName;

    private string closeDoorName;
    private UnityArmatureComponent UAC;

    private DoorType doorType;
    private SceneNameType nowSceneName;

    protected override void Start()
    {
        base.Start();
        UAC = GetComponentInChildren<UnityArmatureComponent>();

        // Whatever animation is current at Start is taken as the closed pose, so the armature must
        // start in it.
        closeDoorName = UAC.animation.lastAnimationName;

        doorType = GetComponent<DoorType>();

        nowSceneName = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;
        GetComponent<MyCollButton>().OnMouseClick.AddListener(() =>
        {
            OpenDoor();
        });

        // Every load restores the default open state, with its pose in this door's own scene.
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
          {
              doorType.isDoorOpen = doorType.defaultIsOpen;
              if (nameType == nowSceneName)
              {
                  UAC.animation.Play(doorType.isDoorOpen ? openDoorName : closeDoorName, 1);
              }
          };
    }
    public void OpenDoor()
    {
        if (doorType.isDoorOpen)
        {
            GoBack();
        }
        else
        {
            // Fades in the open animation on layer 0, fading out others in the same layer and
            // group, and plays it once.
            UAC.animation.FadeIn(openDoorName, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup).playTimes = 1;
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openDoor, true);
        }
        // Set in both branches; on the leaving branch it is already true.
        doorType.isDoorOpen = true;
    }
}
