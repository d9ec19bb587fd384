/// <summary>
/// 摆放类型
/// </summary>
public enum SetFull
{
    /// <summary>
    /// noMove is zero and the default; the other kinds follow in declared order.
    /// </summary>
    noMove,// 无
    useGroundLine,//限制上下
    useEndPos,//高度在上下限
    toOtherBox,//只能走指定区域
}
