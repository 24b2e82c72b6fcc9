namespace Core.Manager
{
    using System.Collections.Generic;

    /// <summary>
    /// Localized text tables ("OT"). A table's text has one entry per line, the key and the text
    /// separated by a tab; "\n" in a text stands for a line break. Keys are looked up in the
    /// loaded tables in the order they were added, then in the default table, which
    /// LoadDefaultOT builds from the default texts given to AddOT.
    /// </summary>
    public class OTManager : IOTManager
    {
        private List<string> _names = new List<string>();
        private Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, string> _defaultTexts = new Dictionary<string, string>();    /**< table name -> its default text */
        private Dictionary<string, string> _default = new Dictionary<string, string>();         /**< the default table */

        private static OTManager _instance = new OTManager();

        public static OTManager instance
        {
            get { return _instance; }
        }

        public bool ContainsOT(string name)
        {
            return this._tables.ContainsKey(name);
        }

        public void AddOT(string name)
        {
            if (!this._tables.ContainsKey(name))
            {
                this._names.Add(name);
                this._tables[name] = new Dictionary<string, string>();
            }
        }

        public void AddOT(string tTableName, string defaultOT)
        {
            this.AddOT(tTableName);
            this._defaultTexts[tTableName] = defaultOT;
        }

        public void Clear()
        {
            this._names.Clear();
            this._tables.Clear();
            this._defaultTexts.Clear();
            this._default.Clear();
        }

        /// <summary>
        /// Loads the localized text localStr as table tName, adding the table if needed.
        /// </summary>
        public void LoadOT(string localStr, string tName)
        {
            this.AddOT(tName);
            this._tables[tName].Clear();
            _Parse(localStr, this._tables[tName]);
            HLocalize.Init(this);
            HLocalize.Refresh();
        }

        public void LoadDefaultOT()
        {
            this._default.Clear();
            foreach (string name in this._names)
            {
                string text;
                if (this._defaultTexts.TryGetValue(name, out text))
                {
                    _Parse(text, this._default);
                }
            }
            HLocalize.Init(this);
            HLocalize.Refresh();
        }

        private static void _Parse(string text, Dictionary<string, string> table)
        {
            if (text == null)
            {
                return;
            }
            foreach (string line in text.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    table[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }

        public static string Get(string key, params string[] format)
        {
            return _instance.GetOT(key, format);
        }

        /// <summary>
        /// The text of key with {i} replaced by format[i]; the key itself when no table has it.
        /// </summary>
        public string GetOT(string key, params string[] format)
        {
            string text = null;
            foreach (string name in this._names)
            {
                if (this._tables[name].TryGetValue(key, out text))
                {
                    break;
                }
            }
            if (text == null && !this._default.TryGetValue(key, out text))
            {
                text = key;
            }
            for (int i = 0; format != null && i < format.Length; i++)
            {
                text = text.Replace("{" + i + "}", format[i]);
            }
            return text;
        }
    }
}
