/// <summary>
/// Ten patient character kinds, with Baozi as the default zero value.
/// </summary>
public enum SickRen
{
    Baozi,
    Houzi,
    Huli,
    Kaola,
    Lu,
    Mao,
    Shizi,
    Xiongmao,
    Yang,
    Zhu
}
