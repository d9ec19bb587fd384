/*
 * Drives a two-step exit door whose open and closed looks are separate GameObjects. The first
 * click opens it, and a later click while it is open calls the inherited GoBack. The door state
 * lives on the shared DoorType component, and every scene-load event resets it to its default.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(DoorType))]
[RequireComponent(typeof(MyCollButton))]
public class BackDoor : BackScene
{
    private MyCollButton myCollButton;

    public GameObject openDoor;
    public GameObject closeDoor;
    private SceneNameType nowSceneName;

    private DoorType doorType;
    private bool startIsDoorOpen;
    protected override void Start()
    {
        base.Start();

        myCollButton = GetComponent<MyCollButton>();

        doorType = GetComponent<DoorType>();

        startIsDoorOpen = doorType.isDoorOpen;

        // Captured once at Start, so later load events can tell when this door's own scene has
        // come back.
        nowSceneName = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;

        myCollButton.OnMouseClick.AddListener(() =>
        {
            // The open look is shown on every click, including the one that leaves.
            if (openDoor != null)
            {
                openDoor.SetActive(true);
            }
            if (doorType.isDoorOpen)
            {
                GoBack();
            }
            else
            {
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openDoor, true);
                if (closeDoor != null)
                {
                    closeDoor?.SetActive(false);
                }
                doorType.isDoorOpen = true;
            }

        });

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
        {

            // Runs on loads of any scene, while only the visuals below wait for this door's scene.
            doorType.isDoorOpen = doorType.defaultIsOpen;

            // Visuals always return to the closed look here, whatever defaultIsOpen holds.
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


}
