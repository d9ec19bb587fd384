using UnityEngine;

/// <summary>Rooms: doors in and out, panning, the character side panel, the big map, screen fitting (issue "Rooms").</summary>
public static class RoomsPart
{
    public static void Build(GameObject outClinic, GameObject clinicGame, GameObject floor2, GameObject floor3)
    {
    }
}
