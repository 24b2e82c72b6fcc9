/// <summary>
/// 文字对齐方式
/// </summary>
public enum JZAlignment
{
    Left,
    center,
    right,
}
