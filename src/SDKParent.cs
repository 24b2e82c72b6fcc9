/*
 * Base platform adapter: a MonoBehaviour that survives scene loads and whose virtual methods give
 * defaults when there is no channel SDK; subclasses override them per platform. On Start it calls
 * Init with its own GameObject name, so native callbacks are addressed to the object this
 * component sits on. Several defaults resolve at once through SDKHelper.instance: AutoLogin
 * reports failure, Pay reports success and SwitchAccount reports a switch. Payment callbacks are
 * stored by SetSdkPayCallBack and read by PayFaild.
 */
using UnityEngine;
using System;

public class SDKParent : MonoBehaviour {
    /// <summary>
    /// Message names passed to SDKHelper.instance.OnMessage.
    /// </summary>
    public const string MSG_LOGIN_SUCCESS = "loginSuccess";
    public const string MSG_LOGIN_FAIL = "loginFail";
    public const string MSG_PAY_SUCCESS = "paySuccess";
    public const string MSG_PAY_FAIL = "payFail";
    public const string MSG_BIND_SUCCESS = "bindSuccess";
    public const string MSG_GET_DEVEICES_INFO_FINISH = "MSG_GET_DEVEICES_INFO_FINISH";

    /// <summary>
    /// Both are set together by SetSdkPayCallBack and stay null until then, so PayFaild checks for
    /// null before invoking.
    /// </summary>
    protected Action<string> _successCallBack;
    protected Action<string> _faildCallBack;

    protected struct PayConfig {
        public int gameId;
        public string storeId;
        public int price;
    }

    protected virtual void Awake() {
	
        // Keeps the adapter alive across scene loads, so callbacks addressed to its GameObject
        // name still find it.
        DontDestroyOnLoad(this);

    }

    protected virtual void Start() {
   		// Runs after Awake, so an Init overridden by a subclass receives the final GameObject
   		// name.
   		_InitPlatform();
    }

    public virtual void Init(string callBackObjectName) {

    }

    public void _InitPlatform() {
        Init(gameObject.name);
    }

    public virtual void ShowLoginView() {
        
    }

    public virtual void AutoLogin() {
        // Without an SDK, auto-login fails at once.
        SDKHelper.instance.LoginFail();
    }

    public virtual void AutoLoginSpecial1() {
    }

    public virtual void AutoLoginSpecial2() {
    }

	public virtual void DoExit(){

	}

    public virtual void LoginOut() {
    
    }

    protected void _OnMessage(string message) {
        SDKHelper.instance.OnMessage(message);
    }

    public virtual void LogOutCallback() {
    }

    /// <summary>
    /// 获取sdk版本号
    /// </summary>
    /// <returns></returns>
    public virtual string GetSDKVersionCode() {
        return string.Empty;
    }

    /// <summary>
    /// 获取sdk登陆后的token
    /// </summary>
    /// <returns></returns>
    public virtual string GetSDKToken() {
        return string.Empty;
    }

    public virtual string GetUserId() {
        return string.Empty;
    }

    public virtual string GetUserName()
    {
        return string.Empty;
    }

    public virtual int IsSupportSwitchLogin()
    {
        // By default, switching login counts as supported.
        return 1;
    }

    public virtual void SubmitExtraData(string data, int type) {
    
    }

    public virtual void GetExitPanel() {
        // The flag allows only one exit panel to exist; repeated calls do nothing until
        // SDKHelper.showExitPanel is reset.
        if (!SDKHelper.showExitPanel) {
            SDKHelper.showExitPanel = true;
            SDKHelper.showExitPanelObject = Core.Utilities.Resourcer.Get("MAIN", "UI_ExitPanel", Scene.instance.uiLayer2D);
        }

    }

    public virtual void Pay(string payData) {
        // The default Pay reports success immediately without any purchase.
        SDKHelper.instance.OnMessage(MSG_PAY_SUCCESS);
    }

    public virtual void SwitchAccount() {
        SDKHelper.instance.OnMessage(SDKHelper.MSG_SWITCH_ACCOUNT);
    }

    public virtual void UpdateApp(string url){
        Application.OpenURL(url);
    }

    /// <summary>
    /// 获取玩家的sdk帐号。
    /// </summary>
    /// <returns>用户名</returns>
    public virtual string GetSdkUserName() {
        return string.Empty;
    }

    public virtual string GetGameStr()
    {
        return string.Empty;
    }

	public virtual float GetBatteryLevel()
	{
		return -1;
	}

	public virtual float GetSignalStrength()
	{
		return -1f;
	}

    public virtual string GetCpuInfo()
    {
        return "--";
    }

    public virtual void OnSignalStrengthsChanged(string s)
    {
    }


    public virtual void InitCharge(LuaInterface.LuaTable table)
    {
    }

    public virtual void PaySuccess(string data)
    {
    }

    public virtual void PayFaild(string data)
    {
        if (_faildCallBack != null)
            _faildCallBack(data);
    }
    public void SetSdkPayCallBack(Action<string> successCallBack,Action<string> failCallBack)
    {
        _successCallBack = successCallBack;
        _faildCallBack = failCallBack;
    }

    public virtual int ChangeStoreIdToGameId(string storeId)
    {
        return -1;
    }

    public virtual string GetSdkExtension()
    {
        return string.Empty;
    }

    public virtual int GetSubChannelId()
    {
        return 0;
    }

    public virtual  string GetCurChannelSubName()
    {
        return string.Empty;
    }

    public virtual string CallStringMethod (string className, string methodName, string json)
    {
        Debug.Log ("OnMessage:" + className + methodName + json);
        // The default reply is a JSON object that marks the target as not existing, so callers can
        // parse it like a native reply.
        return "{\"exist\":\"false\"}";	
    }

    public virtual void ShowAccountCenter()
    {
    }

    public virtual void CopyTextToClipboard(string str)
    {
    }

    /// <summary>
    /// 获取获取渠道环境
    /// </summary>
    /// <value>The type of the env.</value>
    public virtual int GetEvn()
    {
        // The default environment value is 1.
        return 1;
    }
}
