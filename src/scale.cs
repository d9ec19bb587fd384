/*
 * Pulses this object's uniform scale once time reaches scaletiem. Value shrinks from 1 at speed
 * per second until it passes 0.85, then grows until it passes 1, and repeats. time is never reset
 * here, so the pulse keeps running.
 */
using UnityEngine;

public class scale : MonoBehaviour
{
    private float Value = 1;
    public float time;
    public float speed = 0.6f;
    private bool is_scale;//切换大小移动的判断
    private int id = 0;//id显示此时scale执行的次数；
    public float scaletiem = 2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        if (time >= scaletiem)
        {
            if (Value >= 1)
                is_scale = true;
            else if (Value <= 0.85f)
                is_scale = false;
            if (is_scale == true)
                Value -= Time.deltaTime * speed;
            else
                Value += Time.deltaTime * speed;
            id++;
            this.transform.localScale = new Vector3(Value, Value, Value);
        }
    }
}
