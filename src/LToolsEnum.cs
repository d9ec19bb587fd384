/// <summary>
/// 左边工具栏的工具；这个游戏没有左边工具栏，所以没有成员
/// </summary>
public enum LToolsEnum
{
}
