/*
 * Gets the app's main Android expansion (OBB) file ready. If the file is missing, it starts the
 * Google Play download and stops there. Otherwise it unpacks the file into the local cache on a
 * worker thread. That thread's progress callback only sets fields. OnUpdate reads those fields on
 * each update, calls OnProcess with progress, and calls OnComplete once done.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class DecodeAppObbAndroid : DecodeApp
{
	private bool _processChange;
	private int _fileSize;
	private int _processSize;
	private bool _decodeObb;
	private bool _isDownLoadObb;
	private string _mainPath;
    /// <summary>
    /// Starting at 30 makes the first progress callback set the flag right away; after that, the
    /// flag is set on every 30th callback.
    /// </summary>
    private int count = 30;
    public DecodeAppObbAndroid()
	{
	}

    protected override void OnStart()
	{
		_isDownLoadObb = false;
		_fileSize = 0;
		_processSize = 0;
		IGooglePlayObbDownloader googlePlayDownloader = GooglePlayObbDownloadManager.GetGooglePlayObbDownloader();
		if (!GooglePlayObbDownloadManager.IsDownloaderAvailable())
		{
			Debug.LogError("Use GooglePlayDownloader only on Android device!");
			return;
		}
		string expansionFilePath = googlePlayDownloader.GetExpansionFilePath();
		if (expansionFilePath == null)
		{
			Debug.LogError("External storage is not available");
			OnError("External storage is not available!");
			return;
		}
		_mainPath = GooglePlayObbDownloadManager.GetGooglePlayObbDownloader().GetMainOBBPath();
		if (string.IsNullOrEmpty(_mainPath))
		{
			Debug.LogError("mainPath is Null");
			googlePlayDownloader.PublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
			googlePlayDownloader.FetchOBB();
			// While this flag is set, OnUpdate returns at once.
			_isDownLoadObb = true;
			return;
		}

        Core.Threader.RunFunc(_DecodeObb);
	}


    private void _DecodeObb()
	{
        RarCompress rar = new RarCompress();
        rar.DeCompress(_mainPath, AssetConst.localCacheURI, SetProgressPercent, 1, true);
    }

	private void SetProgressPercent(int processSize, int fileSize)
	{
		_fileSize = fileSize;
		_processSize = processSize;
        count++;
        if (count>=30)
        {
            count = 0;
            _processChange = true;
        }
       
	}

	protected override void OnUpdate()
	{
		// A zero processed size means unpacking has not reported any progress yet.
		if (_processSize == 0 || _isDownLoadObb)
		{
			return;
		}
		// Completion takes two updates. The update that first sees equal sizes sets _decodeObb and
		// may still report the final progress. The next update calls OnComplete.
		if (_decodeObb)
		{
			OnComplete();
			return;
		}
		if (_fileSize == _processSize)
		{
			Debug.Log("解压缩完成");
			_decodeObb = true;
		}
		if (_processChange)
		{
			_processChange = false;
			OnProcess(_processSize, _fileSize);
		}
	}
}
