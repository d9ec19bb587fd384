/// <summary>
/// 描边Mat
/// </summary>
public enum OutLineMatType
{
    /// <summary>
    /// Numbered by order; white is zero, the value of an unassigned field.
    /// </summary>
    white,
    red,
    yellow,
}
