/*
 * Supplies Lua source bytes through Resourcer from the Lua asset directory, and installs itself as
 * the shared LuaFileUtils instance when none is set yet.
 */
using UnityEngine;
using Core.Utilities;
using LuaInterface;

public class LuaLoadFileMTJ : LuaFileUtils
{
    public LuaLoadFileMTJ ()
    {

    }

    public static LuaFileUtils Instance
    {
        get {
            // The slot belongs to the base class, so any loader already stored there is returned
            // instead.
            if (LuaFileUtils.instance == null)
            {
                LuaFileUtils.instance = new LuaLoadFileMTJ();
            }
            return instance;
        }
        protected set
        {
            LuaFileUtils.instance = value;
        }
    }

    public override byte[] ReadFile(string fileName)
    {
        return Resourcer.GetLua(AssetConst.GetAssetDir(AssetType.lua),fileName);
    }
}
