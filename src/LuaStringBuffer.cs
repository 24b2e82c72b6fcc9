/*
 * Holds bytes that are either copied from native memory for len bytes or kept as the given array.
 */
using System;
using System.Runtime.InteropServices;

public class LuaStringBuffer
{
	public byte[] buffer;

	public LuaStringBuffer(IntPtr source, int len)
	{
		buffer = new byte[len];
		Marshal.Copy(source, buffer, 0, len);
	}

	public LuaStringBuffer(byte[] buf)
	{
		buffer = buf;
	}
}
