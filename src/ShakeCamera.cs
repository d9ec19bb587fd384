/*
 * Shakes one object, by default the main camera. GetInstance adds this component to the static go
 * on first use and records go's position. While isShake is set, Update jitters the local position
 * every frame for one second. It then puts the object back at the recorded position and clears
 * isShake.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{

    public bool isShake;

    public float ShakeScale = 1;

    private static ShakeCamera _instance;

    public static GameObject go;
    float time = 1f;

    static Vector3 goStartPos;

    /// <summary>
    /// 如果需要震动的物体产生变化，请在调用此方法前给go赋值
    /// </summary>
    /// <returns></returns>
    public static ShakeCamera GetInstance()
    {
        if (_instance == null)
        {
            if (go == null)
            {
                go = Camera.main.gameObject;
                Debug.LogWarning("震动的物体是相机，请注意这是您想要的吗？");
            }
            // This position is recorded once, on first use, and every shake ends by putting the
            // object back here.
            goStartPos = go.transform.position;
            _instance = go.AddComponent<ShakeCamera>();


        }
        return _instance;

    }
    Vector3 deltaPos = Vector3.zero;
    private void Update()
    {
        if (isShake)
        {
            time -= Time.deltaTime;
            // time is reset to 1 only when a shake ends, so setting isShake again during a shake
            // does not lengthen it.
            if (time < 0)
            {
                // 设置多长时间
                time = 1f;

                // 震动结束
                isShake = false;

                // 相机恢复为原来的位置
                transform.position = goStartPos;
                deltaPos = Vector3.zero;
                return;
            }
            // 先减去上一次产生随机在范围内的值
            transform.localPosition -= deltaPos * ShakeScale;

            // 再产生一个随机值
            deltaPos = UnityEngine.Random.insideUnitSphere / 3 * ShakeScale;

            // 将相机移动到这个随机值范围内
            transform.localPosition += deltaPos * ShakeScale;
        }
    }

}
