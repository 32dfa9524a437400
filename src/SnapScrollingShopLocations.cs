/// <summary>
/// Gives the location list's selected index, computed exactly as for the tools list.
/// </summary>
public class SnapScrollingShopLocations : SnapScrollingShopInstuments
{
    public int selectedLocID
    {
        get { return selectedInstID; }
    }
}
