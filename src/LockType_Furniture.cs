///<summary>家具解锁类型</summary>
public enum LockType_Furniture
{
    ///<summary>已解锁</summary>
    unlock,
    ///<summary>金币解锁</summary>
    byCoin,
    ///<summary>付费解锁</summary>
    byPay,
}
