///<summary>病患初始疾病</summary>
public enum RenSickType
{
    /// <summary>
    /// none is zero and the default; inserting an entry shifts every later illness.
    /// </summary>
    none,
    upsetStomach,//肚子不舒服
    redEyes,//红眼症
    handCi,//扎着手了
    wound,//受伤了手
    acne,//长痘痘
    sprain,//脚崴了
    louse,//长虱子
    ear,//耳朵疼了
    teeth,//牙疼了
    cold,//感冒
}
