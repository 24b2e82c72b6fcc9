/*
 * Loading screen view: a progress slider with a rotating, fading highlight, current and new
 * version labels and a state line, with their visibility switched by loader mode and update state.
 */
using UnityEngine;
using Core;

public class LoadingPanel : MonoBehaviour 
{
    //进度条
    public UISlider _slider; 
    //进度条旋转的高亮图
    public Transform _highLight; 
    //高亮图片
    public UISprite _highSprite; 
    //当前版本号
    public UILabel version; 
    //新版本号
    public UILabel newVersion; 
    //状态描述
    public UILabel stateDes; 
    //背景图片
    public UITexture bg;

    public bool isNormalLoader
    {
        set
        {
            // Setting true hides the version labels and state line; false shows them.
            bool isActive = !value;
            version.gameObject.SetActive(isActive);
            newVersion.gameObject.SetActive(isActive);
            stateDes.gameObject.SetActive(isActive);
        }
    }
    void Awake() 
    {
    } 
    void OnDestroy()
    {
        _slider = null;
        _highLight = null;
        _highSprite = null;
        version = null;
        newVersion = null;
        stateDes = null;
    }

    public void SetSliderValue(float value)
    {
        _slider.value = value;
        // One full turn over the whole range, e.g. 0.25 rotates the highlight -90 degrees about z.
        _highLight.localEulerAngles = new   Vector3(0, 0, -360 * value); 
        // The highlight fades in over the first tenth, e.g. 0.05 gives alpha 0.5, and stays opaque
        // above 0.1.
        _highSprite.alpha = value > 0.1 ? 1f : value * 10;
    }

    public void SetVersion(string ver, string newVer) 
    {
        version.text    = ver;
        newVersion.text = newVer;
    }

    /// <summary>
    /// 状态的设置
    /// </summary>
    /// <param name="state"></param>
    public void SetState(VersionMgr.UpdateState state) 
    {
        // This can show the version labels again after isNormalLoader hid them.
        version.gameObject.SetActive(state != VersionMgr.UpdateState.deCodeApp);
        newVersion.gameObject.SetActive(state != VersionMgr.UpdateState.deCodeApp);
        // In preload with deliver state 1 the slider is hidden; every other case shows it.
        if (state == VersionMgr.UpdateState.preload && VersionMgr.instance.GetDeliverState() == 1)
        {
            _slider.gameObject.SetActive(false);
        }
        else
        {
            _slider.gameObject.SetActive(true);
        }

    }
    public void SetLoading(string s) 
    {
        stateDes.text = s;
    }

}
