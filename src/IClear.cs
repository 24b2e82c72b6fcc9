/// <summary>
/// Resets an object before it is reused from a pool.
/// </summary>
public interface IClear
{
    void Clear();
}
