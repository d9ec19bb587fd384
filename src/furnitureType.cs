/// <summary>
/// 家具类型：第一个'_'之前是Resources里的文件夹名，如 electrical_1_1 在 electrical/electrical_1_1
/// </summary>
public enum furnitureType
{
    /// <summary>
    /// These names double as resource paths, so renaming a member means renaming its asset too.
    /// </summary>
    electrical_1_1,
    electrical_1_2,
    electrical_1_3,
    bed_1_1,
    bed_1_2,
    picture_1_1,
    picture_1_2,
    carpet_1_1,
    carpet_1_2,
    lamp_1_1,
    lamp_1_2,
    toy_1_1,
    toy_1_2,
}
