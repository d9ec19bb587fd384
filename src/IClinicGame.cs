/// <summary>
/// Declares one parameterless InitGame method that implementing game types must provide.
/// </summary>
public interface IClinicGame
{
    void InitGame();
}
