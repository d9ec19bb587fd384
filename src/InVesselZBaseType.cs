/// <summary>
/// 衣服向里面收，以自身还是
/// </summary>
public enum InVesselZBaseType
{
    /// <summary>
    /// Numbers are fixed explicitly, and thisZ, at zero, is the default value.
    /// </summary>
    thisZ = 0,
    Child0Z = 1,
}
