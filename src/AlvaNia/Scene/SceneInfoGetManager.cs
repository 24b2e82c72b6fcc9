/*
 * Builds Lua source text from strings and from mount trigger markers in the loaded scene; each
 * result is a chunk that returns a table.
 */
using UnityEngine;
using AlvaNia.Scene;

namespace AlvaNia.Scene
{
    public class SceneInfoGetManager
    {
        /// <summary>
        /// Wraps each character as a 1-based table entry, so "ab" gives " return
        /// {[1]='a',[2]='b',};".
        /// </summary>
        public string StringToArray(string in_str)
        {
            string out_str = " return {";
            int index = 1;
            foreach (char c in in_str)
            {
                out_str += "[" + index + "]='" + c + "',";
                index++;
            }
            out_str += "};";
            return out_str;
        }

        /// <summary>
        /// Puts each character on its own line, with a newline after the last one as well.
        /// </summary>
        public string StringTonString(string in_str)
        {
            string out_str = string.Empty;
            foreach (char c in in_str)
            {
                out_str += c + "\n";
            }
            return out_str;
        }

        /// <summary>
        /// Returns "return nil;" when no object named "MounLans" exists. Otherwise it makes one
        /// entry per direct child, giving the child's world position and the trigger_radius and
        /// mount_id from its MonutLangInfo component.
        /// </summary>
        public string GetMountLangInfos()
        {
            string out_str = "return nil;";
            GameObject go_mountLangs = GameObject.Find("MounLans");
            if (go_mountLangs != null)
            {
                int index = 1;
                out_str = "return {";
                foreach (Transform child in go_mountLangs.transform)
                {
                    Vector3 pos = child.position;
                    MonutLangInfo mounLang = child.GetComponent<MonutLangInfo>();
                    out_str += "[" + index + "]={x=" + pos.x + ",y=" + pos.y + ",z=" + pos.z +
                        ",trigger_radius=" + mounLang.trigger_radius +
                        ",mount_id=" + mounLang.mount_id + "},";
                    index++;
                }

                out_str += "};";
            }
            return out_str;
        }
    }
}
