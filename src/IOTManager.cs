/// <summary>
/// Looks up localized texts by key; {0}, {1}... in a text are replaced by format.
/// </summary>
public interface IOTManager
{
    string GetOT(string key, params string[] format);
}
