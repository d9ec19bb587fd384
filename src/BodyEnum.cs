/*
 * Six members valued 0 to 5 in declaration order, from CLArm to Cape.
 */
using UnityEngine;

public enum BodyEnum
{
    CLArm,
    CBody,
    CRArm,
    CLLeg,
    CRLeg,
    Cape
}
