/*
 * lockByCoin is pinned to 0 and is the default, so lockByPay is 1 and unlock is 2.
 */
using UnityEngine;

public enum FloorLockType
{
    lockByCoin = 0,
    lockByPay,
    unlock
}
