/*
 * Fits the child points Left and Right to the screen edges and chooses how smoothly MoveCam
 * follows while this object is enabled. The smoothing is applied in Start and re-applied on later
 * enables, and OnDisable resets it to 1.
 */
using UnityEngine;

public class FitLeftRightPoint : MonoBehaviour {
    bool isInit;
    void Start() {
        

        Transform left = transform.Find("Left");
        Transform right= transform.Find("Right");
        // If the Right point lies inside half the screen width in world units, both points are
        // spread to the screen edges at z 0 and camera smoothing becomes 0.1. Otherwise the
        // default of 1 is kept.
        if (right.position.x < MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World) {
            left.position = new Vector3(-
                MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World,
                left.position.y, 0);
            right.position = new Vector3(MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World,
                right.position.y, 0);
            camSmothDis = 0.1f;
        }
        isInit = true;
        MonoSingleton<MoveCam>.Instance.smothDis = camSmothDis;
    }

    private float camSmothDis = 1;

    private void OnEnable() {
        // OnEnable runs before Start on the first activation, so the value is pushed only once
        // Start has set it.
        if (!isInit) return;
        MonoSingleton<MoveCam>.Instance.smothDis = camSmothDis;
    }
    private void OnDisable() {
        MonoSingleton<MoveCam>.Instance.smothDis = 1;
    }
}
