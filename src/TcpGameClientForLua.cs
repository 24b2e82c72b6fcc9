/// <summary>
/// Lua端的服务器连接状态
/// </summary>
public class TcpGameClientForLua
{
    public static TcpGameClientForLua ins = new TcpGameClientForLua();

    /// <summary>
    /// 为true时不断网:SDK支付界面打开期间,暂停和超时都保持连接
    /// </summary>
    public bool dotCutNet { get; set; }
}
