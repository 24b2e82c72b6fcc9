// Library stand-in: the Google Play OBB downloader; there is no Play store here, so its licence check always refuses and no file arrives.
using UnityEngine;

public interface IGooglePlayObbDownloader
{
    string PublicKey { set; }

    string GetExpansionFilePath();

    string GetMainOBBPath();

    void FetchOBB();
}

public static class GooglePlayObbDownloadManager
{
    static readonly IGooglePlayObbDownloader downloader = new RefusingDownloader();

    public static IGooglePlayObbDownloader GetGooglePlayObbDownloader()
    {
        return downloader;
    }

    public static bool IsDownloaderAvailable()
    {
        return false;
    }

    class RefusingDownloader : IGooglePlayObbDownloader
    {
        public string PublicKey { set { } }

        public string GetExpansionFilePath()
        {
            return Application.persistentDataPath;
        }

        // No expansion file was ever delivered.
        public string GetMainOBBPath()
        {
            return null;
        }

        public void FetchOBB()
        {
            Debug.LogWarning("OBB download refused: the licence check failed");
        }
    }
}
