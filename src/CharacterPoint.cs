/*
 * Holds the setup for one character: its name, its sorting order, the titled object it starts on,
 * its face, limb rotations that default to identity, and a body-vessel collider flag.
 */
using UnityEngine;
 
public class CharacterPoint:MonoBehaviour
{
    public string characterName;
    public int sortingOrder;

    //角色初始化时在哪个物体上
    public MyTitle parentVessel;
    public CharacterFace face;

    public Quaternion body_Rotate = Quaternion.identity;
    public Quaternion LArm_Rotate = Quaternion.identity;
    public Quaternion RArm_Rotate = Quaternion.identity;
    public Quaternion LLeg_Rotate = Quaternion.identity;
    public Quaternion RLeg_Rotate = Quaternion.identity;

    public bool bodyVessel_Coll = true;


}
