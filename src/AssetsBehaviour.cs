/*
 * Runs the startup resource-update flow and its loading UI. Init sets up the version and asset
 * managers and keeps the two update URLs in the local cache. It then starts VersionMgr with
 * callbacks that report progress, phase changes, errors, update checks and app-update prompts to a
 * loading panel. Step must be called repeatedly: it polls the app-URL download, runs a two-call
 * clear-and-restart countdown, and otherwise steps VersionMgr, AssetMgr and Resourcer in that
 * order. Alert and Confirm are static dialog helpers, and the split-load members forward to
 * VersionMgr with enum callbacks turned into ints.
 */
using UnityEngine;
using System;
using Core;
using Core.Utilities;

public class AssetsBehaviour {

	public static readonly AssetsBehaviour instance = new AssetsBehaviour();

	/// <summary>
	/// Sorting depth given to dialog panels: alertDepth when isupdate is true, alertDepth2
	/// otherwise.
	/// </summary>
	public static int alertDepth = 110;
	public static int alertDepth2 = 51;

	private LoadingPanel _loadPanel;
	private VersionMgr.UpdateState currentState = VersionMgr.UpdateState.none;
	private VersionMgr vm;
	private AssetMgr am;
	private bool useUpdate = true;
	private string totalDes;
	/// <summary>
	/// Divisor that turns byte counts into the shown unit, set by SetLoadingTotal together with
	/// unitDes (numeric format) and totalDes (unit suffix).
	/// </summary>
	private float unit;
	private string unitDes;
	/// <summary>
	/// Localized text for the current phase; Progerss puts it in front of the progress numbers.
	/// </summary>
	private string state = string.Empty;
    private string _decodeDefaultString = string.Empty;
	
	public void Init(bool useUpdate)
	{
		this.useUpdate = useUpdate;
		vm = VersionMgr.instance;
		am = AssetMgr.instance;
		
		vm.Init();
		am.Init();

		if(LogHelp.instance)
		{
			string ver = vm.GetShowVersion();
			LogHelp.instance.SetAppVer(ver);
			LogHelp.instance.ActiveGameHttpRequest();
		}
        // 本地包地址对于环境问题，需要进行兼容，直接写下配置文件
        string localCacheURI = AssetConst.localCacheURI;
        string sUrl_path = localCacheURI + "sourcesUpdateURL.txt";
        // On the first run the compiled-in URL is written to the cache file; on later runs the
        // file's contents replace the static URL, so the stored value wins.
        if (!FileTool.IsExistFile(sUrl_path))
        {
            FileTool.WriteAllText(sUrl_path, VersionMgr.sourcesUpdateURL);
        }
        else
        {
            VersionMgr.sourcesUpdateURL = FileTool.ReadAllText(sUrl_path);
        }

        string vFd_path = localCacheURI + "versionFileURL.txt";
        if (!FileTool.IsExistFile(vFd_path))
        {
            FileTool.WriteAllText(vFd_path, VersionMgr.versionFileURL);
        }
        else
        {
            VersionMgr.versionFileURL = FileTool.ReadAllText(vFd_path);
        }
		
		StartUpdate();
	}

	private bool initFont = false;
	/// <summary>
	/// Besides the first start, this is also the retry action of the Error dialog and the restart
	/// step of ReStartGame.
	/// </summary>
	private void StartUpdate()
	{
		this.OnDecodeFont();
		vm.StartUpdate(Complete, Progerss, State, Error, this.useUpdate, CheckedUpdate, AppUpdate);
	}
	
	private void OnDecodeFont()
	{
		// Fonts are instantiated once while updating is enabled; Clear resets initFont so that a
		// restart instantiates them again. The panel is created in every case.
		if (this.useUpdate && !this.initFont)
		{
			this.initFont = true;
			string[] fonts = GameConfig.instance.GetFonts();
			foreach (string f in fonts)
			{
				GameObject go = am.GetAsset<GameObject>("Font/" + f, AssetType.font);
				if (go) GameObject.Instantiate(go);
			}
		}
		CreateLoadPanel();
	}

	private bool reUpdate = false;
	private System.Action reCheckCB;
	/// <summary>
	/// With updates disabled the callback runs at once. Otherwise reUpdate makes CheckedUpdate
	/// either close the panel and call cb when nothing is new, or start the clear-and-restart
	/// countdown when an update exists.
	/// </summary>
	public void RecheckUpdate(System.Action cb)
	{
		if (!this.useUpdate)
		{
			if (cb != null)
				cb();
			return;
		}
		CreateLoadPanel();
		reUpdate = true;
        this.reCheckCB = cb;
		vm.StartUpdate(Complete,Progerss,State,Error,true,CheckedUpdate, AppUpdate);
	}

    private void AppUpdate(bool force)
    {
        string tipLang = force ? GameConfig.instance.GetLanguageById(LanguageId.NeedUpdate) : GameConfig.instance.GetLanguageById(LanguageId.AskUpdate);
        // okAction is passed to Confirm as the cancel handler: when forced, cancelling quits;
        // otherwise it continues with vm.CheckUpdate. The OK handler fetches the app-update
        // config.
        Action okAction = force ? (Action)Application.Quit : vm.CheckUpdate;
		Confirm(GameConfig.instance.GetLanguageById(LanguageId.Notice), tipLang, GameConfig.instance.GetLanguageById(LanguageId.SuggestDownload), AppUpdateGetConfig, okAction, true);
    }

	private WWW _www;
    private void AppUpdateGetConfig()
    {
        // Step calls GetAppUrl on every pass while _www is non-null, so the request is polled
        // rather than awaited.
        _www = new WWW(vm.appUpdateURL);
    }

	private void GetAppUrl()
	{
        if (!_www.isDone)
            return;

        string err = _www.error;
        string txt = _www.text;
        _www.Dispose();
        _www = null;

        // On failure an alert is shown whose OK button starts the download again.
        if (err != null)
        {
            Logger.LogError("GetAppUrl.error:" + vm.appUpdateURL + ":" + err);
			string tipLang = GameConfig.instance.GetLanguageById(LanguageId.Reconnet);
			Alert(GameConfig.instance.GetLanguageById(LanguageId.Notice), tipLang, AppUpdateGetConfig, true);
            return;
        }

		string sid = SDKHelper.instance.GetSubChannelId().ToString();
		// Each line is matched when it begins with the sub-channel id and '=', and the URL is the
		// text after them.
		string[] siteUrls = txt.Split('\n');
		string url = null;
		for (int i = 0; i < siteUrls.Length; i++)
		{
			string siteUrl = siteUrls[i];
			if (siteUrl.IndexOf(sid + "=") == 0)
			{
				// For sub-channel 12, the line "12=abc" matches and url becomes "abc"; "123=abc"
				// does not match because "12=" is not at index 0.
				url = siteUrl.Substring(siteUrl.IndexOf('=') + 1);
				break;
			}
		}

        if(url != null)
		    SDKHelper.instance.UpdateApp(url);
        // The app quits whether or not a matching URL was found.
        Application.Quit();
	}

	public string GetClientVersion()
	{
		if(vm != null) 
			return vm.GetShowVersion();
		else
			return "--";
	}

	private void CreateLoadPanel()
	{
		if (_loadPanel == null)
		{
			GameObject go = SplashPanelHelper.GetUI("MAIN/UI_LoadPanel");
			_loadPanel = go.GetComponent<LoadingPanel>();
			_loadPanel.isNormalLoader = false;
		}
	}

	private void DestroyLoadPanel()
    {
        if (_loadPanel != null)
        {
            GameObject.Destroy(_loadPanel.gameObject);

            // The prefab asset is unloaded after the instance is destroyed. Clearing _loadPanel
            // lets CreateLoadPanel build a new one later.
            am.UnLoadAsset("MAIN/UI_LoadPanel", true, 1);

            _loadPanel = null;
        }
    }

	private int reClearFlg = 0;
	private long startUpdateTime = 0;
    /// <summary>
    /// There are three outcomes: no update on a first check goes to preload; no update on a recheck
    /// closes the panel and fires the recheck callback once; an update found on a recheck starts
    /// the restart countdown. Only an update found on a first check starts downloading.
    /// </summary>
    private void CheckedUpdate(bool hasUpdate)
	{
        reClearFlg = 0;
		if (!hasUpdate)
		{
			if (!reUpdate)
				vm.LoadPreload();
			else
			{
				DestroyLoadPanel();
                if (reCheckCB != null)
                {
                    reCheckCB();
                    reCheckCB = null;
                }
			}
			
			return;
		}
		
		if (reUpdate)
		{
			Scene.instance.ClearCamera();
			// Step lowers this to 1 on its next call and runs ClearGame, then to 0 on the call
			// after and runs ReStartGame. Manager stepping is skipped on both of those calls.
			reClearFlg = 2;
			return;
		}
		
		long totalLength = vm.GetUpdateTotal();
		SetLoadingTotal(totalLength);
		UpdateSources();
	}
	
	private void UpdateSources()
	{
        SDKHelper.instance.SubmitExtraData("{}", 6);
        // The time is divided by 1000 before use. The log gets status 0 here, then 1 on done or -1
        // on error with the elapsed value in the same units.
        startUpdateTime = Util.GetTime() / 1000;
        LogHelp.instance.UpdateVersionHttpRequest(startUpdateTime,0,0);

		vm.UpdateNextVersion();
	}
	
	private void ClearGame()
	{	
		DestroyLoadPanel();
		Application.LoadLevel("Loading");
		Clear();
		// Clearing reUpdate makes the restarted flow take the normal first-check path.
		reUpdate = false;
	}
	
	private void ReStartGame()
	{
		Scene.instance.RevertCamera();
		StartUpdate();
	}
	
	private void SetLoadingTotal(long val)
	{ 			
		// Below 500 bytes, KB with the default format is used. Otherwise MB is used: 5,000,000
		// bytes is under 10×1048576, so F2 gives 4.77, while 20,000,000 uses F1 and gives 19.1.
		if (val < 500)
		{
			totalDes = "KB";
			unit = (1024.0f);
			unitDes = string.Empty;
		}
		else
		{			
			unit = 1024 * 1024.0f;
			if (val < 10 * unit)
			{
				unitDes = "F2";
			}
			else
			{
				unitDes = "F1";
			}
			totalDes = "MB";
		}
	}

	/// <summary>
	/// Turns each phase into localized text. On done or error it logs the update duration, but only
	/// when startUpdateTime was set by UpdateSources. It then pushes the phase, text and versions
	/// to the panel if one exists.
	/// </summary>
	private void State(VersionMgr.UpdateState s)
	{
		currentState = s;
		switch(currentState)
		{
			case VersionMgr.UpdateState.check:
				state = GameConfig.instance.GetLanguageById(LanguageId.CheckUpdate);
				break;
			case VersionMgr.UpdateState.load:
				state = GameConfig.instance.GetLanguageById(LanguageId.CheckDownload);
				break;
			case VersionMgr.UpdateState.code:
				state = GameConfig.instance.GetLanguageById(LanguageId.CheckRealease);
				break;
			case VersionMgr.UpdateState.deCodeApp:
                LogHelp.instance.DecodeGameStartHttp();
				state = GameConfig.instance.GetLanguageById(LanguageId.CheckApkRealeas);
                _decodeDefaultString = state;
				break;
			case VersionMgr.UpdateState.preload:
                // A delivery state of 1 hides the preload text.
                if (this.vm.GetDeliverState() == 1)
                    state = string.Empty;
                else
				    state = GameConfig.instance.GetLanguageById(LanguageId.LoadAssetToMembery);
				break;
			case VersionMgr.UpdateState.done:
				state = GameConfig.instance.GetLanguageById(LanguageId.UpdateFinish);
				if(LogHelp.instance)
				{
					string ver = vm.GetShowVersion();
					LogHelp.instance.SetAppVer(ver);
				}
				if(startUpdateTime>0)
				{
					long endUpdateTime = Util.GetTime() /1000;
                    SDKHelper.instance.SubmitExtraData("{}", 7);
					LogHelp.instance.UpdateVersionHttpRequest(startUpdateTime, 1, (int)(endUpdateTime - startUpdateTime));
				}
				break;
			case VersionMgr.UpdateState.error:
				state = GameConfig.instance.GetLanguageById(LanguageId.Error);
				if(startUpdateTime>0)
				{
					long endUpdateTime = Util.GetTime() /1000;
					LogHelp.instance.UpdateVersionHttpRequest(startUpdateTime, -1, (int)(endUpdateTime - startUpdateTime));
				}
				break;
		}
		if(_loadPanel!=null)
		{
			_loadPanel.SetState(currentState);
			_loadPanel.SetLoading(state);
			string showNowVer = vm.GetShowVersion();
			string showNewVer = vm.GetShowNewVersion();
			_loadPanel.SetVersion(showNowVer,showNewVer);
		}
	}


    public void SetLoadPanelText(string _state)
    {
        // Only stored here; it appears when a later State or Progerss call pushes text to the
        // panel.
        state = _state;
    }

	private void Progerss(int cur,int total)
	{
		// A total of zero returns before dividing and leaves the panel untouched.
		if (total == 0)
		{
			return;
		}
		if (this._loadPanel != null)
		{
			this._loadPanel.SetSliderValue(((float)cur) / ((float)total));
		}
		string str = string.Empty;
		switch (this.currentState)
		{
			case VersionMgr.UpdateState.load:
			{
				// With state "Downloading", cur 5242880 and total 20971520 (F1, MB), this gives
				// "Downloading5.0/20.0MB".
				str = string.Format("{0}{1}/{2}{3}", this.state, (cur / this.unit).ToString(this.unitDes), (total / this.unit).ToString(this.unitDes), this.totalDes);
				break;
			}
			case VersionMgr.UpdateState.code:
			{
				str = string.Format("{0}{1}/{2}{3}", this.state, (cur / this.unit).ToString(this.unitDes), (total / this.unit).ToString(this.unitDes), this.totalDes);
				break;
			}
			case VersionMgr.UpdateState.preload:
            {
                // Preload shows raw counts with no unit, or nothing when the delivery state is 1.
                if (this.vm.GetDeliverState() == 1)
                    str = string.Empty;
                else
				    str = string.Format("{0}{1}/{2}", this.state, cur, total);
				break;
			}
            case VersionMgr.UpdateState.deCodeApp:
            {
                str = this.state;
                break;
            }
		}
		if (this._loadPanel != null)
		{
			this._loadPanel.SetLoading(str);
		}
	}
	
	
	private void Error(VersionMgr.ErrorType type, string error)
	{
		Logger.LogError("VersionBehaviour.error:"+error);
		
		// Network errors show the reconnect text, "other" errors show the raw message, and any
		// other type shows the NotEnough text. OK retries through StartUpdate, and cancel,
		// labelled ExitGame, quits.
		string tipLang = type == VersionMgr.ErrorType.net ? (GameConfig.instance.GetLanguageById(LanguageId.Reconnet)) : GameConfig.instance.GetLanguageById(LanguageId.NotEnough);

		if (type == VersionMgr.ErrorType.other)
		{
			tipLang = error;
		}

		Confirm(GameConfig.instance.GetLanguageById(LanguageId.Notice), tipLang, string.Empty, StartUpdate, Application.Quit, true, null, GameConfig.instance.GetLanguageById(LanguageId.ExitGame));
	}

	private void Complete()
	{
		DestroyLoadPanel();
		Engine.instance.StartUp();
		// Resetting startUpdateTime stops later done or error states from logging the duration
		// again.
		startUpdateTime = 0;
	}

	private static GameObject alertGo;

	public static void Alert(string title, string msg, Action onOk, bool isupdate)
	{
		// Only one alert is kept: any earlier one is destroyed first.
		if (alertGo) GameObject.Destroy(alertGo);
		GameObject go = Resourcer.Get("MAIN", "UI_LoadConfirmPanel", Scene.instance.uiLayer2D);
        go.transform.Find("trsContent/txt_title").GetComponent<UILabel>().text = title;
        go.transform.Find("trsContent/txt_label").GetComponent<UILabel>().text = msg;
		go.GetComponent<UIPanel>().depth = isupdate ? alertDepth : alertDepth2;
		// Tapping the title five times opens the log panel; the counter belongs to this dialog and
		// restarts after each opening.
		int logFlg = 0;
        go.transform.Find("trsContent/txt_title").GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
			logFlg++;
			if(logFlg == 5)
			{
				Engine.instance.ShowLogPanel();
				logFlg = 0;
			}
		}));

        go.transform.Find("trsContent/btn_ok").GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
			GameObject.Destroy(go);
            if (onOk != null) onOk();
        }));
		alertGo = go;
	}

	private static GameObject confirmGo;
	public static void Confirm(string title, string msg, string msg2, Action onOk, Action onCancel, bool isupdate, string okTxt = null, string cannelTxt = null)
	{
		// Only one confirm dialog is kept; both buttons destroy it before running their action.
		if (confirmGo) GameObject.Destroy(confirmGo);

		GameObject go = Resourcer.Get("MAIN", "UI_LoadConfirmPanel2", Scene.instance.uiLayer2D);
        go.transform.Find("trsContent/txt_title").GetComponent<UILabel>().text = title;
        go.transform.Find("trsContent/txt_label").GetComponent<UILabel>().text = msg;
        go.transform.Find("trsContent/txt_label2").GetComponent<UILabel>().text = msg2;
		if (okTxt != null) go.transform.Find("trsContent/btn_ok/Label").GetComponent<UILabel>().text = okTxt;
		if (cannelTxt != null) go.transform.Find("trsContent/btn_cancel/Label").GetComponent<UILabel>().text = cannelTxt;

		go.GetComponent<UIPanel>().depth = isupdate ? alertDepth : alertDepth2;
        go.transform.Find("trsContent/btn_ok").GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
			GameObject.Destroy(go);
            if (onOk != null) onOk();
        }));
        go.transform.Find("trsContent/btn_cancel").GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
			GameObject.Destroy(go);
            if (onCancel != null) onCancel();
        }));

		confirmGo = go;
	}

	public bool AppSplitLoaded()
	{
		return this.vm.AppSplitLoaded();
	}

	public void AppSplitLoad(Action onComplete, Action<int, int> onProcess, Action<int> onState, Action<int, string> onError, int readSleep)
	{
		// The VersionMgr phase and error enums are passed to callers as ints; no split callback is
		// given here.
		this.vm.AppSplitLoad(onComplete, null, onProcess, delegate(VersionMgr.UpdateState st) { onState((int)st); }, delegate(VersionMgr.ErrorType t, string msg) { onError((int)t, msg); }, readSleep);
	}

	public void AppSplitLoadEx(Action onComplete, Action<int> onSplit, Action<int, int> onProcess, Action<int> onState, Action<int, string> onError, int readSleep)
	{
		this.vm.AppSplitLoad(onComplete, onSplit, onProcess, delegate(VersionMgr.UpdateState st) { onState((int)st); }, delegate(VersionMgr.ErrorType t, string msg) { onError((int)t, msg); }, readSleep);
	}

	/// <summary>
	/// Returns a fixed count of 2.
	/// </summary>
	public int GetSplitNumber()
	{
		return 2;
	}

	public int GetSplitCompleteNum()
	{
		return this.vm.GetSplitCompleteNum();
	}
	
	public bool IsSceneLoaded(string scene)
	{
		return this.vm.IsSceneLoaded(scene);
	}

	public void AppSplitLoadPuase(bool val)
	{
		this.vm.AppSplitLoadPuase(val);
	}

	public bool InAppSource(string path)
	{
		return this.vm.InAppSource(path);
	}

    public void Step()
	{
        // Polls the app-URL download before anything else on each call.
        if (_www != null) GetAppUrl();
		if (reClearFlg > 0)
		{
			reClearFlg--;
			if (reClearFlg == 1)
				ClearGame();
			else if(reClearFlg == 0)
				ReStartGame();
			return;
		}

		this.vm.Step();

		this.am.Step();

		Resourcer.Step();
	}

	private void Clear()
	{
		// Clears the engine, the asset manager and the threader, and resets initFont so the fonts
		// load again on the next start.
		Engine.instance.ClearGame(0);
		am.Clear();
		Threader.Clear();
		initFont = false;
	}

	void OnApplicationQuit()
	{
		Clear();
	}
}
