/// <summary>
/// 通用回调
/// </summary>
public delegate void CallBack();
public delegate void CallBack<T>(T arg);
