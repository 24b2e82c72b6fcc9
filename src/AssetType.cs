/// <summary>
/// 资源类别,决定资源目录、打包方式和加载来源
/// </summary>
public enum AssetType
{
    /// <summary>
    /// Its folder is empty, so any path matching no other category's folder is def.
    /// </summary>
    def,
    /// <summary>
    /// Scenes are the only pack bundles and the only category kept out of the app's own sources.
    /// </summary>
    scene,
    /// <summary>
    /// Lua bundles ship inside Resources as text assets holding the bundle bytes.
    /// </summary>
    lua,
    terrain,
    texture,
    sound,
    anim,
    font,
}
