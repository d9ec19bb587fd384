/*
 * Returns the player to a configured scene. GoBack always loads backSceneName through
 * DontDestory.LoadSceneFakeAsync, and in one case it first spends a saved chance through
 * MinusChance. Subclasses override either virtual method to add effects around this shared logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackScene : MonoBehaviour
{

    public SceneNameType backSceneName;

    protected virtual void Start()
    {


    }
    protected virtual void GoBack()
    {
        // The chance path runs only when AdPay reports not payed and the saved firstInGame flag is
        // false.
        if (!MonoSingleton<AdPay>.Instance.payed
            && !MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame)
        {
            print(MonoSingleton<DontDestory>.Instance.sceneNameLayer.Peek());
            SceneNameType activeScene = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;
            // A chance is spent only when the active scene equals the enum's default value.
            if (activeScene == default(SceneNameType))
            {
                MinusChance();
            }
            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(backSceneName, false);
            return;
        }


        MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(backSceneName, false);
    }

    protected virtual void MinusChance()
    {
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance--;
        // Example: leftChance goes from 1 to 0 and nextChanceTime is past, so a new time is built
        // from a 4-hour span and CreateJson(null) runs. Otherwise only the in-memory count changes
        // here.
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance <= 0
           && MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime < System.DateTime.Now)
        {

            MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime
                            = TimeTool.GetFutureTime(new System.TimeSpan(4, 0, 0));
            MonoSingleton<SaveReadInfo>.Instance.CreateJson(null);


        }
        // This is set on every call, whether or not the wait timer was reset.
        MonoSingleton<MyGlobal>.Instance.needShowLeftChance = true;
    }
}
