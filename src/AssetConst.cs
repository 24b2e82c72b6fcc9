/// <summary>
/// Asset locations.
/// </summary>
public static class AssetConst
{
    /// <summary>
    /// Cache folder of downloaded and unpacked assets, ending with "/".
    /// </summary>
    public static string localCacheURI { get; set; }
}
