/*
 * Holds a raw Lua state pointer together with an integer reference.
 */
using System;

public class LuaRef
{
    public IntPtr L;
    public int reference;

    public LuaRef(IntPtr L, int reference)
    {
        this.L = L;
        this.reference = reference;
    }
}
