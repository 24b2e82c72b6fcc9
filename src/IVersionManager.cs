/// <summary>
/// 版本配置管理
/// </summary>
public interface IVersionManager
{
}
