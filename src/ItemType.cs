/// <summary>
/// Enumerates two item kinds: Stars and NoAds.
/// </summary>
public enum ItemType
{
    Stars,
    NoAds
}
