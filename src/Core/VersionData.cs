/*
 * Holds version info parsed from JSON and works out the next patch and the bytes still to
 * download. SetData maps the text onto a fresh VersionData, copies its fields over and keeps the
 * raw text for GetData. Both patch queries scan updates in list order and count only versions
 * above the local one and no higher than updateVersion.
 */
using System.Collections.Generic;
using AlvaNia.Json;

namespace Core
{
    /// <summary>
    /// 版本信息,服务器 And/versionData.txt 与包内 versionData 共用一种 JSON 格式:
    /// {"appVersion":1,"appShowVersion":"1.0.0","updateVersion":3,"updateShowVersion":"1.0.3",
    ///  "updates":[{"version":2,"size":1024},{"version":3,"size":2048}]}
    /// updates 按版本从小到大,每项是升到该版本的补丁(update.upk+上一版本号)及其字节数
    /// </summary>
    public class VersionData
    {
        public int appVersion;
        public string appShowVersion;
        public int updateVersion;
        public string updateShowVersion;
        public List<VersionUpdate> updates = new List<VersionUpdate>();

        private string _data;

        public void SetData(string data)
        {
            VersionData vd = JsonMapper.ToObject<VersionData>(data);
            appVersion = vd.appVersion;
            appShowVersion = vd.appShowVersion;
            updateVersion = vd.updateVersion;
            updateShowVersion = vd.updateShowVersion;
            // A null list is swapped for an empty one, so the scans below need no check.
            updates = vd.updates ?? new List<VersionUpdate>();
            // The raw text is stored only after parsing succeeded.
            _data = data;
        }

        public string GetData()
        {
            return _data;
        }

        /// <summary>
        /// 从本地版本更新到最新要下载的字节数
        /// </summary>
        public long GetUpdateVersionSize(int localVer)
        {
            long size = 0;
            foreach (VersionUpdate u in updates)
            {
                // For example, with local 1, updateVersion 3 and updates 2 (1024) and 3 (2048),
                // both count and the size is 3072; with local 3 none count and the size is 0.
                if (u.version > localVer && u.version <= updateVersion)
                    size += u.size;
            }
            return size;
        }

        /// <summary>
        /// 本地版本的下一个补丁版本,没有时返回0
        /// </summary>
        public int GetNextVersion(int localVer)
        {
            foreach (VersionUpdate u in updates)
            {
                // This returns the first match in list order, which is the smallest version only
                // while the list stays ascending.
                if (u.version > localVer && u.version <= updateVersion)
                    return u.version;
            }
            return 0;
        }
    }

    /// <summary>
    /// One patch entry: the version it upgrades to and its size in bytes.
    /// </summary>
    public class VersionUpdate
    {
        public int version;
        public long size;
    }
}
