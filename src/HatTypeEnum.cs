///<summary>帽子类型</summary>
public enum HatTypeEnum
{
    ///<summary>无</summary>
    Nothing,
    ///<summary>头套</summary>
    InTou,
    ///<summary>手持</summary>
    Hold
}
