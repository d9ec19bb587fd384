using UnityEngine;

/// <summary>The clinic: the map's floor tiles, the front desk, diagnosis, reward, the treatments, the tutorial (issues "Clinic", "Treatments").</summary>
public static class ClinicPart
{
    public static void Build(GameObject outClinic, GameObject clinicGame)
    {
    }
}
