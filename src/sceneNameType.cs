public enum SceneNameType
{
    /// <summary>
    /// Nothing is zero and the default; the other scenes are numbered by their order.
    /// </summary>
    Nothing,
    Loading,
    OutClinic,
    Floor2,
    Floor3,
    Floor4,
    Floor5,
    ClinicGame,
    CheckSick,
}
