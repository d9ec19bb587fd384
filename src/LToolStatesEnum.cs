/// <summary>
/// States are numbered by order, so Hide is zero and the default.
/// </summary>
public enum LToolStatesEnum
{
    ///<summary>隐藏</summary>
    Hide,
    ///<summary>待使用-准备使用</summary>
    ToUse,
    ///<summary>正在使用</summary>
    IsUsing,
    ///<summary>使用过了</summary>
    WasUsed,
}
