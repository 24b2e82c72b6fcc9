/*
 * A singleton MonoBehaviour that stands between game code and the platform SDK adapter. Awake
 * keeps the first instance across scene loads and has SDKFactory attach the matching adapter to
 * the same GameObject. Later copies destroy themselves. Most public methods forward straight to
 * that adapter. OnMessage takes "name::payload" strings and dispatches them to the login, pay and
 * switch-account callbacks stored earlier by SetLoginHandler, Pay and SwitchLogin. In the editor
 * and on Android, a Timer polls Escape to close an open exit panel, pass the back press to Lua, or
 * show the adapter's exit panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LuaInterface;
using MsgPack;
using AlvaNia.Net;
using Core;
using AlvaNia.Utils;

public class SDKHelper : MonoBehaviour
{
    /// <summary>
    /// When showExitPanel is true, OnTimeUpdate destroys showExitPanelObject on Escape instead of
    /// opening another exit panel. Both fields are static, so they are shared by all code rather
    /// than held per instance.
    /// </summary>
    public static bool showExitPanel;
    public static GameObject showExitPanelObject;

    /// <summary>
    /// 登录成功
    /// </summary>
    public const string MSG_LOGIN_SUCCESS = "loginSuccess";
    /// <summary>
    /// 登录失败
    /// </summary>
    public const string MSG_LOGIN_FAIL = "loginFail";
    /// <summary>
    /// 退出登录
    /// </summary>
    public const string MSG_LOGIN_OUT = "loginOut";
    /// <summary>
    /// 支付成功
    /// </summary>
    public const string MSG_PAY_SUCCESS = "paySuccess";
    /// <summary>
    /// 支付失败
    /// </summary>
    public const string MSG_PAY_FAIL = "payFail";

    /// <summary>
    /// 选择服务器
    /// </summary>
    public const int TYPE_SELECT_SERVER = 1;
    /// <summary>
    /// 创建角色
    /// </summary>
    public const int TYPE_CREATE_ROLE = 2;
    /// <summary>
    /// 进入游戏
    /// </summary>
    public const int TYPE_ENTER_GAME = 3;
    /// <summary>
    /// 等级提升
    /// </summary>
    public const int TYPE_LEVEL_UP = 4;
    /// <summary>
    /// 退出游戏
    /// </summary>
    public const int TYPE_EXIT_GAME = 5;

    /// <summary>
    /// 切换账号
    /// </summary>
    public const string MSG_SWITCH_ACCOUNT = "onSwitchAccount";

    /// <summary>
    /// SetLoginHandler sets the two login callbacks. Each Pay call replaces the two pay callbacks.
    /// SwitchLogin sets _switchAccount, and _SwitchAccount clears it after one use.
    /// </summary>
    private Action _msgLoginSuccess;
    private Action _msgLoginFail;
    private Action _paySuccess;
    /// <summary>
    /// 支付失败接口
    /// </summary>
    private Action<string> _payFail;
    private Action _switchAccount;
    /// <summary>
    /// Created only in Start, and only in the editor or on Android. Its handler is OnTimeUpdate.
    /// </summary>
    private Timer _timer;

    private static SDKHelper _instance;
    private SDKParent _sdkParent;
    public static bool liveness = true;
    /// <summary>
    /// This stays null until the first SDKHelper's Awake runs.
    /// </summary>
    public static SDKHelper instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// SDK 父对象
    /// </summary>
    public SDKParent sdkParent
    {
        get
        {
            return _sdkParent;
        }
    }

    /// <summary>
    /// DontDestroyOnLoad on a component keeps its whole root GameObject alive. The factory adds the
    /// adapter to that same GameObject, so the adapter survives scene loads too.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            _sdkParent = SDKFactory.CreateSDKHelp(GameConfig.instance.platformTag, gameObject);
            if (string.IsNullOrEmpty(Application.persistentDataPath))
            {
                AssetConst.localCacheURI = AndriodSDKParent.persistentDataPath + "/assets/";
                AssetConst.www_localCacheURI = "file://" + AssetConst.localCacheURI;
            }
        }
        else
        {
            // Destroy(this) removes only this component and leaves its GameObject in place.
            // _sdkParent is never set on this copy, so any wrapper called on it would use a null
            // adapter.
            Destroy(this);
        }
    }
    /// <summary>
    /// 设置登录处理回调
    /// </summary>
    /// <param name="loginSuccess"></param>
    /// <param name="loginFail"></param>
    public void SetLoginHandler(Action loginSuccess, Action loginFail)
    {
        this._msgLoginSuccess = loginSuccess;
        this._msgLoginFail = loginFail;
    }

    void Start()
    {
        // On iOS and other players no timer is made, so Escape is never polled there.
        if (Application.isEditor ||
            Application.platform == RuntimePlatform.Android)
        {
            _timer = new Timer(0, 0);
            _timer.timerHandler = OnTimeUpdate;
        }
    }

    private void OnTimeUpdate(float deltaTime)
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showExitPanel==true)
            {
                Destroy(showExitPanelObject);
            }
            else
            {
                // Runs only when no exit panel is marked open. The profile's sendBackToUI flag
                // decides whether Lua or the adapter handles the back press.
                if (GameConfig.instance.platformData.sendBackToUI)
                    LuaClientMTJ.CallLuaFunction("PanelManager.OnBackDown");
                else
                    GetExitPanel();
            }
        }
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void GetExitPanel()
    {
        _sdkParent.GetExitPanel();
    }

    /// <summary>
    /// 调用SDK登录接口
    /// </summary>
    public void ShowLoginView()
    {
        _sdkParent.ShowLoginView();
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    public void LogOut()
    {
        _sdkParent.LoginOut();
    }

    /// <summary>
    /// 自动登录
    /// </summary>
    public void AutoLogin()
    {
        _sdkParent.AutoLogin();
    }
    public void AutoLoginSpecial1()
    {
        _sdkParent.AutoLoginSpecial1();
    }
    public void AutoLoginSpecial2()
    {
        _sdkParent.AutoLoginSpecial2();
    }

    /// <summary>
    /// 处理SDK消息
    /// </summary>
    /// <param name="message"></param>
    public void OnMessage(string message)
    {
        Debug.Log("OnMessage:" + message);
        if (!string.IsNullOrEmpty(message))
        {
            // "::" has no regex metacharacters, so this is a plain split. "paySuccess::42" gives
            // ["paySuccess", "42"]. Only the first part is used, so any payload is ignored.
            string[] strs = Regex.Split(message, "::");
            if (strs.Length > 0)
            {
                switch (strs[0])
                {
                    case MSG_LOGIN_SUCCESS:
                        _LoginSuccess();
                        break;
                    case MSG_LOGIN_FAIL:
                        _LoginFail();
                        break;
                    // On success the stored callback runs first and dotCutNet is cleared after it.
                    // On payFail only the flag is cleared; the stored failure callback runs only
                    // through PayFaild.
                    case MSG_PAY_SUCCESS:
                        _PaySuccess();
                        TcpGameClientForLua.ins.dotCutNet = false;
                        break;
                    case MSG_PAY_FAIL:
                        TcpGameClientForLua.ins.dotCutNet = false;
                        break;
                    // A loginOut message is accepted but does nothing. Unknown names are only
                    // logged.
                    case MSG_LOGIN_OUT:
                        break;
                    case MSG_SWITCH_ACCOUNT:
                        _SwitchAccount();
                        break;
                    default:
                        Debug.Log(strs[0]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// There are three outcomes. A pending callback from SwitchLogin runs once and is then cleared.
    /// With no pending callback and a live connection, message 263 with {"t": 0} is sent. Otherwise
    /// the connection is closed and the game restarted. If the callback throws, it is not cleared.
    /// </summary>
    public void _SwitchAccount()
    {
        if (_switchAccount != null)
        {
            _switchAccount();
            _switchAccount = null;
        }
        else if (TcpGameClient.GetIns().isConnected)
        {
            MsgPack.MessagePackObjectDictionary dict = new MsgPack.MessagePackObjectDictionary();
            dict.Add("t", 0);
            TcpGameClient.GetIns().SendBytes(263, MsgPackSerializeHelp.Serialize(dict));
        }
        else
        {
            TcpGameClient.GetIns().Close();
            Engine.instance.ReStartGame();
        }
    }
    /// <summary>
    /// 充值成功回调
    /// </summary>
    /// <param name="data"></param>
    public void PaySuccess(string data)
    {
        _sdkParent.PaySuccess(data);
        _PaySuccess();
    }
    public void _PaySuccess()
    {
        if (_paySuccess != null)
        {
            _paySuccess();
        }
    }
    /// <summary>
    /// 充值失败回调
    /// </summary>
    /// <param name="data"></param>
    public void PayFaild(string data)
    {
        _sdkParent.PayFaild(data);
        _PayFaild(data);
    }
    public void _PayFaild(string data)
    {
        if (_payFail != null)
        {
            _payFail(data);
        }
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    private void _LogOutCallback()
    {
        _sdkParent.LogOutCallback();
    }

    private void _LoginSuccess()
    {
        if (_msgLoginSuccess != null)
        {
          _msgLoginSuccess();
        }
    }
    /// <summary>
    /// Public entry to the same login-failure handler that a loginFail message triggers.
    /// </summary>
    public void LoginFail()
    {
        _LoginFail();
    }

    private void _LoginFail()
    {
        if (_msgLoginFail != null)
        {
            _msgLoginFail();
        }
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void LoginOut()
    {
        _sdkParent.LoginOut();
    }


    /// <summary>
    /// 退出登录回调
    /// </summary>
    public void DoExit()
    {
        _sdkParent.DoExit();
    }

    /// <summary>
    /// 取得SDK版本号
    /// </summary>
    /// <returns></returns>
    public string GetSDKVersionCode()
    {
        return _sdkParent.GetSDKVersionCode();
    }

    /// <summary>
    /// 取得登录token
    /// </summary>
    /// <returns></returns>
    public string GetSDKToken()
    {
        return _sdkParent.GetSDKToken();
    }

    /// <summary>
    /// 取得私服平台账号ID
    /// </summary>
    /// <returns></returns>
    public string GetUserId()
    {
        return _sdkParent.GetUserId();
    }
    /// <summary>
    /// 是否支持切换账号功能
    /// </summary>
    public int IsSupportSwitchLogin()
    {
        return _sdkParent.IsSupportSwitchLogin();
    }
    /// <summary>
    /// 取得平台账号
    /// </summary>
    /// <returns></returns>
    public string GetSdkUserName()
    {
        return _sdkParent.GetSdkUserName();
    }
    public string GetGameStr()
    {
        return _sdkParent.GetGameStr();
    }

    /// <summary>
    /// 上传角色等级
    /// </summary>
    /// <returns></returns>
    public void SubmitExtraData(String data ,int type)
    {
        _sdkParent.SubmitExtraData(data,type);
    }

    /// <summary>
    /// 支付接口
    /// </summary>
    /// <param name="payData">支付的Json数据</param>
    /// <param name="paySuccessCallBack">支付成功回调</param>
    public void Pay(string payData, Action paySuccessCallBack, Action<String> payFailCallBack)
    {
        // Both callbacks are replaced before the adapter starts the payment. A second Pay before
        // the first one finishes redirects the first payment's results to the new callbacks.
        this._paySuccess = paySuccessCallBack;
        this._payFail = payFailCallBack;
        _sdkParent.Pay(payData);
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    /// <param name="action"></param>
    public void SwitchLogin(Action action)
    {
        // The action is stored before the adapter is asked to switch, so an onSwitchAccount
        // message that arrives during that call already finds it.
        _switchAccount = action;
        _sdkParent.SwitchAccount();
    }

    /// <summary>
    /// 更新App
    /// </summary>
    /// <param name="url"></param>
    public void UpdateApp(string url)
    {
        // A null or empty url never reaches the adapter.
        if (!string.IsNullOrEmpty(url))
        {
            _sdkParent.UpdateApp(url);
        }
    }
    public void OnSignalStrengthsChanged(string s)
    {
        _sdkParent.OnSignalStrengthsChanged(s);
    }
    public float GetBatteryLevel()
    {
        return _sdkParent.GetBatteryLevel();
    }
    public float GetSignalStrength()
    {
        return _sdkParent.GetSignalStrength();
    }
    public string GetCpuInfo()
    {
        return _sdkParent.GetCpuInfo();
    }
    public void InitCharge(LuaTable table)
    {
        _sdkParent.InitCharge(table);
    }
    public void SetSdkPayCallBack(Action<string> successCallBack, Action<string> failCallBack)
    {
        _sdkParent.SetSdkPayCallBack(successCallBack, failCallBack);
    }

    public struct PayCallBackParameter
    {
        public string token;
        public string orderId;
        public int rid;
    }

    /// <summary>
    /// 支付,游戏内秘籍转换商店购买
    /// </summary>
    /// <returns></returns>
    public int ChangeStoreIdToGameId(string storeId)
    {
        return _sdkParent.ChangeStoreIdToGameId(storeId);
    }
    public string GetSdkExtension()
    {
        return _sdkParent.GetSdkExtension();
    }
    public int GetSubChannelId()
    {
        return _sdkParent.GetSubChannelId();
    }
    public string GetCurChannelSubName()
    {
        return _sdkParent.GetCurChannelSubName();
    }
    public string GetCallStringMethodResult(string className, string methodName, string json)
    {
        var resultJson = _sdkParent.CallStringMethod(className, methodName, json);
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The adapter reply is expected as a JSON object of strings. A result is returned only
        // when "exist" is the string "true" and "result" exists; otherwise the method returns
        // null.
        dic = AlvaNia.Json.JsonMapper.ToObject<Dictionary<string, string>>(resultJson);
        // Example: a reply of {"exist":"true","result":"abc"} returns "abc", while
        // {"exist":"false"} returns null.
        string resultStr = null;
        if (dic.ContainsKey("exist") && dic["exist"].Equals("true") && dic.ContainsKey("result"))
        {
            resultStr = dic["result"];
        }
        return resultStr;
    }
    /// <summary>
    /// 通用方法
    /// </summary>
    /// <param name="className"></param>
    /// <param name="methodName"></param>
    /// <param name="json"></param>
    /// <returns></returns>
    public string CallStringMethod(string className, string methodName, string json)
    {
        return _sdkParent.CallStringMethod(className, methodName, json);
    }
    public void ShowAccountCenter()
    {
        _sdkParent.ShowAccountCenter();
    }
    /// <summary>
    /// 字符串复粘板
    /// </summary>
    /// <param name="str">复制的内容</param>
    public void CopyTextToClipboard(string str)
    {
        _sdkParent.CopyTextToClipboard(str);
    }
    public int GetEvnStatu()
    {
        // Returns the adapter's GetEvn value without changing it.
        return _sdkParent.GetEvn();
    }
    public int GetDeliverState()
    {
        // This reads VersionMgr, not the SDK adapter.
        return VersionMgr.instance.GetDeliverState();
    }
}
