/*
 * Moves the camera each frame to the target's x and y plus the offset, pinned at fixed horizontal
 * limits.
 */
using UnityEngine;
public class CameTaget : MonoBehaviour
{
    public Transform Target;
    public Vector3 offset;
	void Start () {
		
	}
	void Update () {
        Vector3 T_pos = new Vector3(Target.position.x ,Target.position.y,0);
        transform.position = T_pos + offset;
        // At either x limit, y and z reset to 0 and -10, dropping the target's y and the offset.
        if (transform.position.x <= -0.3f)
        {
            transform.position = new Vector3(-0.3f,0,-10);
        }
        if (transform.position.x >= 89.35f)
        {
            transform.position = new Vector3(89.35f, 0, -10);
        }
    }
}
