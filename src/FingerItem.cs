using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds per-finger data and begin/end events; it has no behaviour of its own.
/// </summary>
public class FingerItem : MonoBehaviour
{
    public UnityEvent BeginEvent = new UnityEvent();
    public UnityEvent EndedEvent = new UnityEvent();
    public int FingerID;
    public bool FingerLeave;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
