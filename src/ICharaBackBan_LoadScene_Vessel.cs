/// <summary>
/// Declares a single method that receives a Character to reset.
/// </summary>
public interface ICharaBackBan_LoadScene_Vessel
{
    void ResetChara(Character chara);
}
