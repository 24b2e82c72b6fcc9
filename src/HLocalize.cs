/*
 * Sets the text of an NGUI label from a text source looked up by key, and adapts the label's
 * layout per language; when the label belongs to an input, the input's default text is set
 * instead. One shared manager is registered with Init. Every instance subscribes to the static
 * refresh event in Start and leaves it in OnDestroy, so Refresh re-localizes all live instances.
 * Each update picks the special LocalizeData matching the configured language, or falls back to
 * normal. It copies that entry's settings onto this component, then writes the text, limits the
 * label width, widens the background and applies the alignment.
 */
using System;
using UnityEngine;

/// <summary>
/// 本地化多语言
/// </summary>
[AddComponentMenu("Scripts/NUIExtend/HLocalize")]
public class HLocalize : MonoBehaviour
{
    /// <summary>
    /// 语言建，用于获取相应的本地化多语言对应的值
    /// </summary>
    public string key;
    /// <summary>
    /// 标签背景
    /// </summary>
    public UISprite imgBackground;
    /// <summary>
    /// 是否需要背景
    /// </summary>
    public bool needSprite;
    /// <summary>
    /// When true, the label's local position is left alone instead of being set from the chosen
    /// LocalizeData.
    /// </summary>
    bool _isReLocaltion;
    /// <summary>
    /// 普通本地化多语言
    /// </summary>
    public LocalizeData normal;
    /// <summary>
    /// 特殊本地化多语言   多语言可能在本地化多语言基础上会不同
    /// </summary>
    public LocalizeData[] special;

    /// <summary>
    /// 控制刷新事件
    /// </summary>
    public static event RefreshHandler refresh;
    public delegate void RefreshHandler();

    /// <summary>
    /// 本地化文本
    /// </summary>
    bool _isInited;
    UILabel _lbl;
    UIInput _input;
    /// <summary>
    /// 管理器，该组件需要语言文件相应的管理器
    /// </summary>
    static IOTManager _OTManager;

    /// <summary>
    /// OnEnable runs before Start on first activation; this flag leaves that first update to Start
    /// and lets later re-enables refresh the text.
    /// </summary>
    bool mStarted = false;

    /// <summary>
    /// 是否重定位
    /// </summary>
    public bool reLocaltion
    {
        get
        {
            return _isReLocaltion;
        }
        set
        {
            _isReLocaltion = value;
        }
    }

    /// <summary>
    /// 初始化语言管理器
    /// </summary>
    /// <param name="manager"></param>
    public static void Init(IOTManager manager)
    {
        // Static, so one manager serves every instance; until it is set, _OnLocalize does nothing.
        _OTManager = manager;
    }

    /// <summary>
    /// 刷新当前所有本地化多语言组件
    /// </summary>
    public static void Refresh()
    {
        if (refresh != null)
        {
            refresh();
        }
    }

    void _InitComponents()
    {
        // Component lookups and the background search happen once; the language data below is
        // reapplied on every update.
        if (!_isInited)
        {
            _lbl = GetComponent<UILabel>();
            _input = NGUITools.FindInParents<UIInput>(gameObject);

            if (_lbl != null && needSprite && imgBackground == null)
            {
                if (_lbl.transform.parent != null)
                {
                    // The parent's own sprite is tried first, then the first child of the parent,
                    // in order, that has one.
                    imgBackground = transform.parent.GetComponent<UISprite>();
                }
                if (imgBackground == null)
                {
                    foreach (Transform item in transform.parent)
                    {
                        imgBackground = item.GetComponent<UISprite>();
                        if (imgBackground != null)
                        {
                            break;
                        }
                    }
                }
            }
            _isInited = true;
        }
        _InitLocalizeData();
    }

    void _InitLocalizeData()
    {
        LocalizeData data = null;
        if (special != null)
        {
            // The first special entry whose language equals the configured one wins.
            data = Array.Find(special, (LocalizeData it) => { return it.language == GameConfig.instance.platformData.language; });
        }
        //如果没找到特殊的，则采用普通的
        if (data == null)
        {
            data = normal;
        }

        // These values overwrite the inspector fields on every update, so edits there to maxWidth,
        // lrInterval or alignment are replaced by the chosen data.
        lrInterval = (data.lrInterval);
        alignment = data.alignment;
        maxWidth = data.maxWidth;
        //如果不需要重定位，
        if (!_isReLocaltion && _lbl != null)
        {
            _lbl.transform.localPosition = data.localPosition;
        }
        // On the first update the background search has already run with the inspector value of
        // needSprite, before this line replaces it.
        needSprite = (data.needSprite);
    }

    /// <summary>
    /// 最大宽度，超过刷新标签尺寸
    /// </summary>
    public int maxWidth = 200;
    /// <summary>
    /// 标签和背景间的左右间隔
    /// </summary>
    public int lrInterval = 10;
    /// <summary>
    /// 对齐方式，具体参照<see cref="JZAlignment"/>类
    /// </summary>
    public JZAlignment alignment = JZAlignment.center;
    /// <summary>
    /// 更新内容
    /// </summary>
    public void UpdateContent()
    {
        _OnLocalize();
    }

    void _UpdateContent(string value)
    {
        _InitComponents();



        if (_lbl != null)
        {
            // When this label belongs to the input, the text becomes the input's default text
            // instead of the label text.
            if (_input != null && _input.label == _lbl)
            {
                _input.defaultText = value;
            }
            else
            {
                _lbl.text = value;
            }

            //锁定高宽范围
            if (_lbl.width > maxWidth)
            {
                _lbl.overflowMethod = UILabel.Overflow.ShrinkContent;
                _lbl.width = maxWidth;
            }

            // The background only grows: a 200-wide label, lrInterval 10 and a 210-wide background
            // give a gap of 10, less than 20, so the background becomes 220.
            if (needSprite && imgBackground != null && (imgBackground.width - _lbl.width) < lrInterval * 2)
            {
                imgBackground.width = (_lbl.width + 2 * lrInterval);
            }
        }
        _AlignmentFont();
    }

    /// <summary>
    /// 设置脏数据
    /// </summary>
    /// <param name="obj"></param>
    public static void SetDirty(UnityEngine.Object obj)
    {

    }

    void OnEnable()
    {
        if (mStarted)
        {
            _OnLocalize();
        }
    }
    void Start()
    {
        refresh += HLocalize_refresh;
        mStarted = true;
        _OnLocalize();
    }

    void OnDestroy()
    {
        refresh -= HLocalize_refresh;
    }

    private void HLocalize_refresh()
    {
        _OnLocalize();
    }

    void _OnLocalize()
    {
        // Without a manager or with an empty key, the text is left unchanged.
        if (_OTManager != null && !string.IsNullOrEmpty(key))
        {
            _UpdateContent(_OTManager == null ? "null OTManager" : _OTManager.GetOT(key));
        }

    }

    /// <summary>
    /// 字体对齐方式
    /// </summary>
    private void _AlignmentFont()
    {
        // Values other than the three listed leave the label's alignment as it is.
        switch (alignment)
        {
            case JZAlignment.Left:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Left;
                }

                break;
            case JZAlignment.center:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Center;
                }
                break;
            case JZAlignment.right:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Right;
                }
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// Per-language layout: _InitLocalizeData chooses one entry and copies its fields onto the
/// component.
/// </summary>
[Serializable]
public class LocalizeData
{
    public int maxWidth;
    public int lrInterval;
    public UnityEngine.Vector3 localPosition;
    public bool needSprite;
    public Language language = Language.ZH_CN;
    public JZAlignment alignment = JZAlignment.center;
}
