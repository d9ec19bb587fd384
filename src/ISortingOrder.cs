/// <summary>
/// Exposes a readable and writable integer sorting order on implementers.
/// </summary>
public interface ISortingOrder
{
    int ThisSortingOrder { get; set; }
}
