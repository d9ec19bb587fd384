/*
 * Clinic door button whose sprite reflects both its open state and the day or night flag in
 * DontDestory.isDay; the door starts closed.
 */
using UnityEngine;

/// <summary>
/// 诊所大门
/// </summary>
public class ClinicDoor : MyCollButton
{

    public Sprite day_Open;
    public Sprite day_Close;

    public Sprite night_Open;
    public Sprite night_Close;

    SpriteRenderer _sr;
    public SpriteRenderer SR
    {
        // Looks up the SpriteRenderer on first use and caches it, so ChangeDoorStates works even
        // if it is called before Start.
        get
        {
            if (!_sr)
            {
                _sr = GetComponent<SpriteRenderer>();
            }
            return _sr;
        }
    }

    void Start()
    {
        ChangeDoorStates(false);
    }

    /// <summary>
    /// 切换开关门状态
    /// </summary>
    /// <param name="isOpen"></param>
    public void ChangeDoorStates(bool isOpen)
    {
        // Four sprites cover the day/night and open/closed combinations; an unassigned one leaves
        // the door blank.
        Sprite tempSpr = null;
        if (DontDestory.isDay)
        {
            if (isOpen)
            {
                tempSpr = day_Open;
            }
            else
            {
                tempSpr = day_Close;
            }
        }
        else
        {
            if (isOpen)
            {
                tempSpr = night_Open;
            }
            else
            {
                tempSpr = night_Close;
            }
        }

        SR.sprite = tempSpr;
    }
}
