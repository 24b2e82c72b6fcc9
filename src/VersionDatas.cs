/// <summary>
/// Bundle list config with its version, where each VersionBundle gives a bundle's id, URL, load
/// level, CRC, size and encryption flag.
/// </summary>
public class VersionBundleConfig
{
    public string version;
    public VersionBundle[] bundles;
    private int _versionValue;
    public int versionValue
    {
        get
        {
            if (_versionValue < 1)
            {
                _versionValue = int.Parse(version.Replace(".", string.Empty));
            }
            return _versionValue;
        }
    }
}
public class VersionBundle
{
    public string id;
    public string url;
    /// <summary>
    /// SplashPanel loads bundles with level 0 or below at startup.
    /// </summary>
    public int level;
    public uint crc;
    public uint size;
    public bool isEncrypted;
}
