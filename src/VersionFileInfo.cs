/*
 * Unity asset that stores path and MD5 strings in two parallel lists, where the entry at each
 * index pairs a path with its hash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VersionFileInfo : ScriptableObject
{
    [SerializeField]
    public List<string> _paths = new List<string>();
    [SerializeField]
    public List<string> _md5s = new List<string> ();


    public void AddItem( string path, string md5 )
    {
        // Paths are unique: a repeated path is logged as an error and neither list changes, so
        // both lists keep the same length.
        int index = _paths.IndexOf(path);
        if( index != -1 ){
            Debug.LogError("path exist:"+path);
            return;
        }
        _paths.Add(path);
        _md5s.Add (md5);
    }

    public string GetVersionSize( string path )
    {
        // Returns the hash stored at the path's index, or null if the path is absent.
        int index = _paths.IndexOf(path);
        if( index != -1 ){
            return _md5s [index];
        }
        return null;
    }

    public VersionFileInfo Clone()
    {
        VersionFileInfo info = new VersionFileInfo ();
        info._paths = new List<string> (_paths);
        info._md5s = new List<string> (_md5s);
        return info;
    }

    public Dictionary<string,string> ToDic()
    {
        Dictionary<string,string> dic = new Dictionary<string, string> ();
        // Relies on both lists having the same length.
        for( int i = _paths.Count - 1 ; i >= 0; i -- ){
            dic.Add (_paths[i],_md5s[i]);
        }
        return dic;
    }
    
}
