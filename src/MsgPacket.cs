using LuaInterface;

/// <summary>
/// 服务端封包数据
/// </summary>
public class MsgPacket
{
   
    /// <summary>
    /// 协议号
    /// </summary>
	public ushort id;
    /// <summary>
    /// 协议序列号
    /// </summary>
    public int seq;
    /// <summary>
    /// 协议返回码
    /// </summary>
	public ushort errno;
    /// <summary>
    /// 协议数据
    /// </summary>
	public LuaStringBuffer data;
}
