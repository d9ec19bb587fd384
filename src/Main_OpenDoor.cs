/*
 * A door that is itself the click target. The first click opens it with openDoor_Sound, and a
 * click while it is open loads doorType.nextSceneNameType. State lives on DoorType and is reset to
 * defaultIsOpen on every scene load; Start and DoorClick are virtual for subclasses.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(DoorType))]
public class Main_OpenDoor : MyCollButton
{
    public GameObject openDoor;
    public GameObject closeDoor;
    private SceneNameType nowSceneName;

    protected DoorType doorType;

    public SoundType openDoor_Sound = SoundType.none;

    private bool startIsDoorOpen;
    protected virtual void Start()
    {

        doorType = GetComponent<DoorType>();

        startIsDoorOpen = doorType.isDoorOpen;

        nowSceneName = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;

        // GetComponent returns the first MyCollButton on the object, normally this one.
        GetComponent<MyCollButton>().OnMouseClick.AddListener(DoorClick);

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
        {

            doorType.isDoorOpen = doorType.defaultIsOpen;

            // The closed look comes back only when the loaded scene is the one active at Start,
            // even if defaultIsOpen is true.
            if (nameType == nowSceneName)
            {
                if (openDoor != null)
                {
                    openDoor.SetActive(false);
                }
                if (closeDoor != null)
                {
                    closeDoor?.SetActive(true);
                }
            }
        };

    }

    protected virtual void DoorClick()
    {
        if (openDoor != null)
        {
            openDoor.SetActive(true);
        }
        if (doorType.isDoorOpen)
        {
            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(doorType.nextSceneNameType, true);
        }
        else
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(openDoor_Sound, true);
            if (closeDoor != null)
            {
                closeDoor?.SetActive(false);
            }
            doorType.isDoorOpen = true;
        }
    }
}
