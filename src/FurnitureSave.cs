/*
 * Plain data records for saving one furniture item: its type, site, world position, parent path,
 * sorting order and final bounds.
 */
using UnityEngine;

public class FurnitureSaveData:MonoBehaviour
{

}

/// <summary>
/// 用于存储的数据
/// </summary>
public class furnitureData
{
   public furnitureType furnitureType;
   public FurnitureSiteType siteType;
   public Vector3 pos_W;
   public string parentPath;
   public int SortingOrder;
   public BoundsData endBounds;
}
public class BoundsData
{
  public Vector3 center;
  public Vector3 size;
}
