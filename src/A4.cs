using UnityEngine;

/// <summary>
/// Drags the 2D body to wherever the left mouse button is held.
/// </summary>
public class A4 : MonoBehaviour
{
    Rigidbody2D rig;
    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(0))
        {
            var world_Position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps this object's own z, since the converted cursor point lies on the camera's
            // plane.
            rig.MovePosition(new Vector3(world_Position.x, world_Position.y, transform.position.z));
        }
    }
}
