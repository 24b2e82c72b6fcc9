/*
 * Holds grid settings and a template for a list. On wake it logs an error through the Lua debugger
 * when no template is set and otherwise hides the template; it drops the template reference when
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lua异步列表
/// </summary>
public class LuaAsynPhalanx : MonoBehaviour
{
    public GameObject template;              //添加的物体的模板
    public int firstCount;
    public int asynCount;                    //间隔asynCount批量加载一次
    int _curBuildingIndex;

    /// <summary>
    /// 一共最大多少行
    /// </summary>
    public int maxRows = 4;
    /// <summary>
    /// 一行显示多少格
    /// </summary>
    public int maxColumns = 4;

    /// <summary>
    /// 行优先 ：true，行优先 false 列优先
    /// </summary>
    public bool isRowFirst = true;

    /// <summary>
    /// 行间隔，列间隔
    /// </summary>
    public Vector2 spacing = new Vector2(100, 100);

    public float asynTime = 0.2f;

    public GameObject[] items
    {
        get
        {
            // ToArray returns a new array on each read, so callers cannot change the internal list
            // through it.
            return _items.ToArray();
        }
    }

    private List<GameObject> _items = new List<GameObject>();

    void Awake()
    {
        if (template == null)
        {
            LuaInterface.Debugger.LogError(gameObject.name + "template为空");
        }

        if (template != null)
        {
            template.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        template = null;
    }
}
