/// <summary>
/// 墙面四角的子物体序号
/// </summary>
public enum JumpPoint
{
    leftDown,
    rightDown,
    rightUp
}
