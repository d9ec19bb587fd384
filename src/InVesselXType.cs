/// <summary>
/// Two horizontal placement modes, with values fixed explicitly at 0 and 1.
/// </summary>
public enum InVesselXType
{
    nearby = 0,
    limitInVessel = 1,//不会超出范围的话，只能向里面移动
}
