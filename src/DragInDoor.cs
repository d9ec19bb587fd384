/*
 * A door vessel. When a Character is put in, it is flagged as going through the door, the door's
 * next scene is loaded, and half a second later PutInBanShi is called on the character.
 */
using DG.Tweening;
using UnityEngine;

public class DragInDoor : Vessel
{

    protected override void Start()
    {
        base.Start();
        onChildAdded.AddListener((Goods inGoods) =>
        {
            Character character = inGoods.GetComponent<Character>();
            character.isThroughDoor = true;

            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(GetComponent<DoorType>().nextSceneNameType, true);
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=> { 
                character.PutInBanShi();
            }, 0.5f));
        });
    }

    public void Reset()
    {
        Mytitle = _MyTitleEnum.door;
        putInEase = Ease.Unset;
        onlyInclude = true;
    }
}
