using UnityEngine;

/// <summary>
/// 共用的屏幕大小渲染纹理
/// </summary>
public class RenderTextureMgr
{
    public static readonly RenderTextureMgr instance = new RenderTextureMgr();

    private RenderTexture _screenBlurRT;

    /// <summary>
    /// One render texture of the screen's size, made again when the screen size changes.
    /// </summary>
    public RenderTexture CreateScreenBlurRT()
    {
        if (_screenBlurRT == null || _screenBlurRT.width != Screen.width || _screenBlurRT.height != Screen.height)
        {
            if (_screenBlurRT != null)
                RenderTexture.ReleaseTemporary(_screenBlurRT);
            _screenBlurRT = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        }
        return _screenBlurRT;
    }
}
