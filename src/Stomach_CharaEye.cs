/*
 * Moves an eye along world X in step with a followed target's X, clamped to the eye's own range,
 * and can snap it back to its start.
 */
using UnityEngine;
using DG.Tweening;

public class Stomach_CharaEye : MonoBehaviour
{
    public float eyeMinX;
    public float eyeMaxX;
    public float followMinX;
    public float followMaxX;

    float moveMult;

    Vector3 startPos_W;

    private void Start()
    {
        startPos_W = transform.position;
        moveMult = (eyeMaxX - eyeMinX) / (followMaxX - followMinX);
    }

    public void EyeLookUp(Vector2 targetPos_W)
    {
        // Maps followMinX..followMaxX onto eyeMinX..eyeMaxX. With eye -1..1 and follow -5..5,
        // moveMult is 0.2 and a target at x 0 puts the eye at 0. A target at x 10 gives 2, which
        // is clamped to 1.
        float goalWorldX = eyeMinX + ((targetPos_W.x - followMinX) * moveMult);
        transform.position = new Vector3(Mathf.Clamp(goalWorldX, eyeMinX, eyeMaxX), transform.position.y, transform.position.z);
    }

    public void ResetPos()
    {
        transform.position = startPos_W;
    }
}
