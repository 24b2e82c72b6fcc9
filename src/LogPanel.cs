/*
 * Debug log panel that lists the errors collected by Engine, appends new log lines through
 * Engine.logCallBack while alive, and writes the current error text to /log.txt when opened.
 */
using UnityEngine;

using System.IO;
using Core;

public class LogPanel : MonoBehaviour
{
    public UIButton btn;
    public UITextList textList;
    private string dbPath = "/log.txt";

    void Awake()
    {
        textList.Add(Engine.instance.GetLogError());
        Engine.logCallBack += _OnLogChange;

        IOStream iStream = IOStream.OpenStream(dbPath, FileMode.OpenOrCreate);
        iStream.WriteString(Engine.instance.GetLogError(),true);
        iStream.Flush();
        iStream.Close();
        iStream.Dispose();
    }

    public void _OnBtnClick(GameObject go)
    {
        Destroy(gameObject);
        // Clears the reference Engine keeps to this panel.
        Engine.instance._logPanel = null;
    }

    void _OnLogChange(string content)
    {
        textList.Add(content);
    }

    public void ClearLog(GameObject go)
    {
        textList.Clear();
        // Also empties the engine's string builder, not only the visible list.
        Engine.instance.strBuilder.Length = 0;
    }

    void OnDestroy()
    {
        Engine.logCallBack -= _OnLogChange;
        textList = null;
        btn = null;
    }
}
