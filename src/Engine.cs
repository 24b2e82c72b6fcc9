/*
 * Persistent root object. Awake stores itself as instance, survives scene loads and routes Unity
 * log messages into HandleLog, which keeps only errors, exceptions and asserts in strBuilder and
 * forwards each one to logCallBack. StartUp adds the Lua client once, ClearGame tears down the
 * client and the log panel, and ReStartGame chains the two. OnApplicationPause runs the pause or
 * resume list.
 */
using System.Collections.Generic;
using System.Text;
using Core.Utilities;
using UnityEngine;

/// <summary>
/// 游戏根节点:更新完成后启动Lua,清理与重启游戏,转发前后台切换,收集错误日志
/// </summary>
public class Engine : MonoBehaviour
{
    public delegate void OnActionDelegate();
    public delegate void LogCallBack(string content);

    public static Engine instance;

    /// <summary>
    /// 每条新的错误日志
    /// </summary>
    public static LogCallBack logCallBack;

    /// <summary>
    /// 错误日志,LogPanel 显示它
    /// </summary>
    public StringBuilder strBuilder = new StringBuilder();

    public GameObject _logPanel;

    private LuaClientMTJ _luaClient;
    private List<OnActionDelegate> _pauseDelegates = new List<OnActionDelegate>();
    private List<OnActionDelegate> _resumeDelegates = new List<OnActionDelegate>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        Application.RegisterLogCallback(HandleLog);
    }

    /// <summary>
    /// 更新完成后启动Lua
    /// </summary>
    public void StartUp()
    {
        if (_luaClient == null)
            _luaClient = gameObject.AddComponent<LuaClientMTJ>();
    }

    /// <summary>
    /// 关闭Lua,清掉游戏的界面;flag 为0时连资源池一起清
    /// </summary>
    public void ClearGame(int flag)
    {
        if (_luaClient != null)
        {
            _luaClient.Destroy();
            // The client's own Destroy runs before the component is removed, and the field is then
            // cleared so the next StartUp adds a fresh client.
            DestroyImmediate(_luaClient);
            _luaClient = null;
        }
        if (_logPanel != null)
        {
            Destroy(_logPanel);
            _logPanel = null;
        }
        // Only flag 0 also clears Resourcer. ReStartGame passes 0.
        if (flag == 0)
            Resourcer.Clear();
    }

    /// <summary>
    /// 重新启动游戏(不重新检查更新)
    /// </summary>
    public void ReStartGame()
    {
        ClearGame(0);
        StartUp();
    }

    public void ShowLogPanel()
    {
        if (_logPanel == null)
            _logPanel = Resourcer.Get("MAIN", "UI_LogPanel", Scene.instance.uiLayer2D);
    }

    public string GetLogError()
    {
        return strBuilder.ToString();
    }

    public void AddPauseDelegate(OnActionDelegate d)
    {
        _pauseDelegates.Add(d);
    }

    public void AddResumeDelegate(OnActionDelegate d)
    {
        _resumeDelegates.Add(d);
    }

    /// <summary>
    /// 每帧推进 Tick 与 Timer(语音轮询、返回键检测)
    /// </summary>
    void Update()
    {
        AlvaNia.Utils.TickManager.GetIns().Update(Time.deltaTime);
    }

    void OnApplicationPause(bool pause)
    {
        // ToArray copies the list first, so a delegate that adds to either list during the loop
        // does not break the enumeration. A delegate added this way runs only on a later event.
        foreach (OnActionDelegate d in (pause ? _pauseDelegates : _resumeDelegates).ToArray())
            d();
    }

    void HandleLog(string condition, string stackTrace, LogType type)
    {
        // Warnings and plain logs are dropped. For example, an Exception with message m appends
        // "Exception:m", a newline, the stack trace and another newline.
        if (type != LogType.Error && type != LogType.Exception && type != LogType.Assert)
            return;
        string content = string.Format("{0}:{1}\n{2}\n", type, condition, stackTrace);
        strBuilder.Append(content);
        if (logCallBack != null)
            logCallBack(content);
    }

    void OnDestroy()
    {
        // Clear instance only if it still points to this object, so destroying some other Engine
        // does not null the live one.
        if (instance == this)
            instance = null;
    }
}
