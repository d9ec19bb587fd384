/// <summary>
/// Motion state names, with none as the default zero value.
/// </summary>
public enum RenMotionStates
{
    none,
    hd,
    zou,
    chi,
    kaixin1,
    mo,
}
