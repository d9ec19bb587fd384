/*
 * Spawns a copy of game_Obj under this object when the loaded scene is thisSceneType, and destroys
 * that copy once the scene just left is thisSceneType.
 */
using UnityEngine;

/// <summary>
/// 过渡游戏
/// </summary>
public class LittleGame : MonoBehaviour
{
    public GameObject game_Obj;
    public SceneNameType thisSceneType;

    [HideInInspector]
    public GameObject go;

    private void Awake()
    {
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (sceneType) =>
        {
            if (sceneType == thisSceneType)
            {
                go = Instantiate(game_Obj, transform);
            }
            if (MonoSingleton<DontDestory>.Instance.lastSceneName == thisSceneType)
            {
                Destroy(go);
            }
        };
    }
}
