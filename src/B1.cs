/*
 * Gives each illness button a handler that clears the clinic's generated patients, resets its
 * timer, sets ClinicGameGlobal.sickType and loads the clinic step with that illness. Every public
 * method follows the same order: ClearCache, then the illness assignment, then LoadNextStep.
 */
using UnityEngine;

public class B1 : MonoBehaviour
{
    /// <summary>
    /// Resets sickType to upsetStomach; each button overwrites it before LoadNextStep copies it.
    /// </summary>
    void ClearCache()
    {
        //“最近购买的所有病人（排除玩家）会离开诊所”
        MonoSingleton<ClinicGameGlobal>.Instance.ClearCreatClinicGames();
        //“轮响时间刷新”
        MonoSingleton<ClinicGameGlobal>.Instance.ResetToCanCreateRen();
        //“病症类型改回暂时的病”
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.upsetStomach;
    }

    /// <summary>
    /// Reads sickType after the caller has set it. Calling this before the assignment would pass on
    /// the upsetStomach value that ClearCache left, and the save's justUnlockSickType would get
    /// that value too.
    /// </summary>
    void LoadNextStep()
    {
        //“轮响数字加一”
        MonoSingleton<ClinicGameGlobal>.Instance.CreatSickRenObj(false);
        // The front desk picks its patient anew; the chosen illness reaches it as a just-unlocked one does.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.justUnlockSickType = MonoSingleton<ClinicGameGlobal>.Instance.sickType;
        //“加载下一场景”
        MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.Clinic);
    }

    public void UpsetStomach()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.upsetStomach;
        LoadNextStep();
    }

    public void RedEye()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.redEyes;
        LoadNextStep();
    }

    public void HandCi()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.handCi;
        LoadNextStep();
    }

    public void Wound()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.wound;
        LoadNextStep();
    }

    public void DouDou()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.acne;
        LoadNextStep();
    }

    public void ShiZi()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.louse;
        LoadNextStep();
    }

    public void Ear()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.ear;
        LoadNextStep();
    }

    public void Cold()
    {
        ClearCache();
        MonoSingleton<ClinicGameGlobal>.Instance.sickType = RenSickType.cold;
        LoadNextStep();
    }
}
