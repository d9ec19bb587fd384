/*
 * Exposes a world-space end position as a public field on a scene component.
 */
using UnityEngine;

public class WhiteLine : MonoBehaviour
{
    public Vector3 endPos_W;
    private void Update()
    {

    }
}
