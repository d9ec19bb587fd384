using UnityEngine;

/// <summary>
/// moren is 0, so a default-initialized field holds this face.
/// </summary>
public enum CharacterFace
{
    moren,//默认
    xiao,//微笑
    chi,//吃
    shuijiao,//睡觉
}
