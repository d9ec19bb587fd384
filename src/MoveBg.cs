/*
 * Parallax for a background: once its scene's loading closes, it records its own and the camera's
 * start positions, and each LateUpdate offsets itself against the camera's movement. GetMyData
 * pauses it when lastSceneName matches its scene.
 */
using UnityEngine;

public class MoveBg : MonoBehaviour
{
    public float moveSpeed = 0.2f;
    public bool justX = true;

    private SceneNameType nameType;
    private Vector2 camStartPos_World, startPos_World;
    private bool isInit;

    void Start()
    {
        // Scales speed by aspect relative to 16:9, so 0.2 at a 2:1 screen becomes 0.2 / 1.778 * 2
        // ≈ 0.225.
        moveSpeed = moveSpeed / (16f / 9f) * (Screen.width / (float)Screen.height);
        nameType = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;
        MonoSingleton<MyEvent>.Instance.CloseLoading += (sceneType) =>
        {
            if (sceneType == nameType)
            {
                startPos_World = transform.position;
                camStartPos_World = Camera.main.transform.position;
                isInit = true;
            }
        };
        MonoSingleton<MyEvent>.Instance.GetMyData += () =>
        {
            if (MonoSingleton<DontDestory>.Instance.lastSceneName == nameType)
            {
                isInit = false;
            }
        };
    }

    void LateUpdate()
    {
        if (!isInit)
        {
            return;
        }
        // The camera moving +1 in x shifts the background by -moveSpeed from its start, e.g. -0.2.
        Vector2 toPos = startPos_World + (camStartPos_World - (Vector2)Camera.main.transform.position) * moveSpeed;
        if (justX)
        {
            transform.position = new Vector3(toPos.x, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(toPos.x, toPos.y, transform.position.z);
        }
    }
}
