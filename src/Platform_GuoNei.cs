/// <summary>
/// Enumerates platforms with explicit integer values running from 0 to 7.
/// </summary>
public enum Platform_GuoNei
{
    bbk = 0,
    huawei = 1,
    oppo = 2,
    vivo = 3,
    xiaomi = 4,
    qihu = 5,
    ali = 6,
    qq = 7,
}
