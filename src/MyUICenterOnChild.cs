/// <summary>
/// The game's UICenterOnChild: Lua adds it by name (UIUtil), and its end of centring is told with
/// the child's name.
/// </summary>
public class MyUICenterOnChild : UICenterOnChild
{
    public delegate void OnFinishedCallback(string childName);
}
