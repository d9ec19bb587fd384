/*
 * Holds channel name constants and one static current channel, which stays null until Init is
 * called; GarteviaExample passes "huawei" and reads it back through Current.
 */
using UnityEngine;

/// <summary>
/// 渠道本地定义
/// </summary>
public class Platform
{
    public const string BBK = "bbk";
    public const string Huawei = "huawei";
    public const string Oppo = "oppo";
    public const string Vivo = "vivo";
    public const string Xiaomi = "xiaomi";
    public const string Qihu = "360";
    public const string Ali = "ali";
    public const string QQ = "qq";
    static string current;
    public static string Current { get { return current; } }
    public static void Init(string c)
    {
        current = c;
    }
}
