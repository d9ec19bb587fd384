/*
 * Moves toward target_Tf at speed units per second; on first coming within finishedDis it fires
 * onMoveFinished, stops, and clears the listeners so they cannot fire again.
 */
using UnityEngine;
using UnityEngine.Events;

public class Move_Star : MonoBehaviour
{
    public Transform target_Tf;
    public float speed = 20;
    [Header("距离多远算结束")] public float finishedDis = 0.1f;
    public UnityEvent onMoveFinished = new UnityEvent();
    bool canMove = true;
    private void Update()
    {
        if (canMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, target_Tf.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target_Tf.position) < finishedDis)
            {
                onMoveFinished.Invoke();
                canMove = false;
                onMoveFinished.RemoveAllListeners();
            }
        }
    }
}
