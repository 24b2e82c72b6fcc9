/*
 * Replaces #NN# tokens in an NGUI label's text with runs of placeholder glyphs, then lays a
 * UISprite from the atlas over each run so icons appear inline with the text. UpdateLabel drives
 * the work. Init measures the placeholder glyph and builds the run and the padding newlines. The
 * tokens are then swapped, optional line handling moves wrapped runs and pads lines that carry
 * symbols, and each sprite is placed at the centre of its run's first glyph. Character positions
 * live in static lists shared by every instance, so a precise update must fill them before the
 * non-updating lookups read them. Sprites are recycled through a static queue and a hidden pool
 * object.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
public class SymbolLabel : MonoBehaviour
{

    /// <summary>
    /// The run of characters that stands in for one symbol; its printed width reserves the
    /// horizontal room the sprite covers.
    /// </summary>
    private string symbolPlace = string.Empty;
    /// <summary>
    /// Blank lines placed before a line that carries a symbol, so a sprite taller than one text
    /// line has vertical room.
    /// </summary>
    private string symToNewLine = string.Empty;
    private string symToNewLineForFirst = string.Empty;
    private List<SymbolInfo> symbols = new List<SymbolInfo>();
    private const string patternFlg = "#";
    /// <summary>
    /// Matches a hash, exactly two digits and a hash, e.g. "#05#"; the digits alone are looked up
    /// as the sprite name.
    /// </summary>
    private const string pattern = "(#\\d{2}#)";
    private const string placeHolder = "*";
    private int depth;
    public int symbolSize = -1;
    private Vector2 placeHolderSize;

    public UILabel label;
    public UIAtlas atlas;
    public Transform symbolParent;
    public int offsetX;
    public int offsetY;

    /// <summary>
    /// Printed width of the run minus the printed width of "#00#", i.e. how much wider a line gets
    /// per replaced token.
    /// </summary>
    private float SymTxtSizeToPlaceTxtSize;
    private string symbolPlace2;

    public bool calTraLine=true;

    private BetterList<string> symbolNames;

    /// <summary>
    /// UpdateNGUIText must run before each CalculatePrintedSize, because the measurement reads the
    /// static NGUIText settings that call loads from this label.
    /// </summary>
    private void Init()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
        depth = label.depth + 1;
        if (symbolNames == null)
            symbolNames = atlas.GetListOfSprites();
        if (!symbolParent)
            symbolParent = this.transform;
        UpdateCharacterPosition(false);
        label.UpdateNGUIText();
        placeHolderSize = NGUIText.CalculatePrintedSize(placeHolder);
        // By default a symbol is two placeholder glyphs wide.
        if (symbolSize == -1)
            symbolSize = (int) (placeHolderSize.x*2);
        int phline = 1;
        // Finds the fewest glyphs whose width, spacing included, covers the symbol. Example: glyph
        // width 10, spacingX 0, symbolSize 20 gives 2.
        while (symbolSize>((placeHolderSize.x + label.spacingX)*phline))
        {
            phline++;
        }
        symbolPlace = string.Empty;
        for (int i = 1; i <= phline; ++i)
        {
            symbolPlace = placeHolder + symbolPlace;
        } 
        // With phline 2 the run becomes "**", then "=**", then "=*": still phline characters, but
        // it opens with "=".
        symbolPlace = symbolPlace.Insert(0, "="); 
        symbolPlace = symbolPlace.Remove(symbolPlace.Length - 1); 
        int count = 0;
        symToNewLine = string.Empty;
        symToNewLineForFirst = string.Empty;
        // Adds one newline per extra line height the symbol needs. Example: line height 20,
        // spacingY 0, symbolSize 50: 50>20 and 50>40 add two newlines, and 50>60 stops.
        while (symbolSize > ((placeHolderSize.y + label.spacingY) * (1+count)))
        {
            count += 1;
            symToNewLine = symToNewLine + System.Environment.NewLine;
        }
        count = 0;
        while (symbolSize > (placeHolderSize.y * (1 + count)))
        {
            count += 1;
            symToNewLineForFirst += System.Environment.NewLine;
        }
        label.UpdateNGUIText();
        SymTxtSizeToPlaceTxtSize = NGUIText.CalculatePrintedSize(symbolPlace).x - NGUIText.CalculatePrintedSize ("#00#").x;
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Returns the sprites to the pool and drops the references, so the next UpdateLabel runs Init
    /// again and fetches a label.
    /// </summary>
    public void Clear()
    {
        ClearCharacterPositions();
        ClearSymbols();
        label = null;
        symbolParent = null;
        symbolNames = null;
    }
       
    /// <summary>
    /// Handle to one placed sprite. It is a struct, so Init changes the caller's copy, and that
    /// copy is what gets stored in the list.
    /// </summary>
    struct SymbolInfo : IClear
    {
        /// <summary>
        /// Inactive object created once and shared by every label; cleared sprites are parented
        /// under it, so they are hidden until reused.
        /// </summary>
        static Transform symbolPool;
        GameObject go;
        UISprite sprite;
        Transform trf;
        public int index;
        public SymbolInfo Init(string spriteName, Transform parent, int symbolSize, int depth, int index, UIAtlas atlas)
        {
            // The sprite queue is static and shared by every label, so sprites destroyed meanwhile
            // (a scene change) are passed over. A reused sprite gets this label's atlas and a new
            // sprite name.
            while (mTempUISprites.Count > 0 && !mTempUISprites.Peek())
                mTempUISprites.Dequeue();
            if (mTempUISprites.Count > 0)
            {
                sprite = mTempUISprites.Dequeue();
                go = sprite.gameObject;
                trf = sprite.transform;
                sprite.atlas = atlas;
                sprite.spriteName = spriteName;
            }
            // Only runs when the queue had no live sprite left, so a new GameObject and UISprite
            // are built.
            if (!go)
            {
                go = new GameObject();
                sprite = go.AddComponent<UISprite>();
                trf = sprite.gameObject.transform;
                if (symbolPool == null)
                {
                    InitPool();
                }
                sprite.atlas = atlas;
                sprite.spriteName = spriteName;
            }
            trf.parent = parent;
            trf.name = spriteName;
            sprite.width = symbolSize;
            sprite.height = symbolSize;
            sprite.depth = depth;
            trf.localScale = Vector3.one;
            this.index = index;

            return this;
        }
        public void SetPos(float x, float y)
        {
            trf.localPosition = new Vector3(x, y);
        }
        /// <summary>
        /// Parents the pool under the first UIRoot found, if any, resets its local transform and
        /// deactivates it.
        /// </summary>
        void InitPool()
        {
            GameObject go = new GameObject("symbolPool");
            UIRoot root = FindObjectOfType<UIRoot>();
            symbolPool = go.transform;
            if (root)
            {
                symbolPool.parent = root.transform;
            }
            symbolPool.localPosition = Vector3.zero;
            symbolPool.localRotation = Quaternion.identity;
            symbolPool.localScale = Vector3.one;
            go.SetActive(false);
        }
        /// <summary>
        /// Queues the sprite for reuse and moves it under the hidden pool instead of destroying it.
        /// </summary>
        public void Clear()
        {
            if (sprite)
            {
                mTempUISprites.Enqueue(sprite);
            }
            if (trf)
            {
                trf.parent = symbolPool;
            }
        }
    }

    /// <summary>
    /// Static vertex and index lists filled by the last position update, shared by all labels and
    /// read by the lookups that skip updating.
    /// </summary>
    private static List<Vector3> mTempVerts = new List<Vector3>();
    private static List<int> mTempIndices = new List<int>();
    private static Queue<UISprite> mTempUISprites = new Queue<UISprite>();

    void ClearSymbols()
    {
        foreach (var item in symbols)
        {
            item.Clear();
        }
        symbols.Clear();
    }

    /// <summary>
    /// Returns false when the text has no token naming a sprite in the atlas. Otherwise it rewrites
    /// label.text so each token becomes a run of placeholder glyphs, places one sprite per run and
    /// returns true.
    /// </summary>
    [ContextMenu("Execute")]
    public bool UpdateLabel()
    {
        ClearSymbols();
        // Init comes first: after Clear, or with no label assigned, it fetches the label.
        if (symbolNames == null)
        {
            Init();
        }
        string str = label.text;
        // Tokens are found in the original text; each match's Index is stored on its symbol.
        MatchCollection allMatch = Regex.Matches(str, pattern);
        int matchCount = allMatch.Count;
        if (matchCount == 0)
        {
            return false;
        }
        Match m;
        int len = 0;
        Vector3 pos = Vector3.zero;
        int symbolPlaceLen = symbolPlace.Length;
        List<int> lineBeforeChild = new List<int>();
        List<int> lineFirstChild = new List<int>();
        List<string> lineStrs = new List<string>();
        for (int i = 0; i < matchCount; ++i)
        {
            m = allMatch[i];
            string find = m.Value;
            string spriteName = find.Replace(patternFlg, string.Empty);
            // Tokens whose digits name no sprite in the atlas stay in the text unchanged.
            if (!symbolNames.Contains(spriteName))
                continue;
            SymbolInfo symbol = new SymbolInfo();
            symbol.Init(spriteName, symbolParent, symbolSize, depth, m.Index, atlas);
            symbols.Add(symbol);
            //替换为统一字符以确定宽度
            str = str.Replace(find, symbolPlace);
        }
        // From here on the count covers only the accepted symbols, in text order, which is also
        // the order of the runs in str.
        matchCount = symbols.Count;
        if (matchCount == 0)
            return false;
        //替换后更新
        label.text = str;
        // Exact positions for the rewritten text fill the static lists that CheckIfSameLine and
        // FindLineFirstIndex read.
        UpdateCharacterPosition(true);
        if (calTraLine)
        {
            for (int i = 0; i < matchCount; i++)
            {
                int lastLen = len;
                len = str.IndexOf(symbolPlace, len);
                int firstf = FindLineFirstIndex(len);
                // Compares the first character of the run with the character just after it;
                // different heights mean the run was wrapped across lines.
                if (!CheckIfSameLine(len, len + symbolPlace.Length))
                {
                    label.text = str.Insert(len, System.Environment.NewLine);
                    UpdateCharacterPosition(true);
                    str = label.text;
                    // After the inserted newline, the run's line begins past that newline, so the
                    // line start is searched from the shifted index.
                    firstf = FindLineFirstIndex(len + System.Environment.NewLine.Length);
                    if (!lineFirstChild.Contains(firstf))
                    {
                        lineFirstChild.Add(firstf);
                    }
                }
                // Collects, once each, the start index of every line that holds a symbol; the text
                // is split at these indexes below.
                if (!lineBeforeChild.Contains(firstf))
                {
                    lineBeforeChild.Add(firstf);
                }

                len += symbolPlace.Length;
            }
            // The -1 marks the end of the list and triggers the final segment, which runs to the
            // end of the text.
            lineBeforeChild.Add(-1);
            //根据新行重新排列
            int lastIndex = 0;
            string strTemp = str;
            foreach (var item in lineBeforeChild)
            {
                // The first line holding a symbol: if it starts at 0 nothing precedes it;
                // otherwise the text before it is kept as-is with no padding.
                if (item == lineBeforeChild[0])
                {
                    if (lineBeforeChild[0] == 0)
                    {
                        lastIndex = 0;
                        continue;
                    }
                    lastIndex = item;
                    string line = str.Substring(0, lastIndex);
                    lineStrs.Add(line);
                    continue;
                }
                else if (item == -1)
                {
                    // The last segment gets the same padding as the other segments. Example: one
                    // symbol line at 0 gives [0, -1], so the whole text is prefixed by
                    // symToNewLine.
                    string last = str.Substring(lastIndex);
                    if (lastIndex != 0 && !lineFirstChild.Contains(lastIndex))
                    {
                        last = symToNewLine + System.Environment.NewLine + last;
                    }
                    else
                    {
                        last = symToNewLine + last;
                    }
                    lineStrs.Add(last);
                    continue;
                }
                // Each middle segment runs from the previous line start to this one. A line that
                // began by word wrap rather than a newline also gets a newline, so it is forced to
                // break.
                string rowTxt = str.Substring(lastIndex, item - lastIndex);
                if (lastIndex != 0 && !lineFirstChild.Contains(lastIndex))
                {
                    rowTxt = symToNewLine + System.Environment.NewLine + rowTxt;
                    lineStrs.Add(rowTxt);
                }
                else
                {
                    rowTxt = symToNewLine + rowTxt;
                    lineStrs.Add(rowTxt);
                }

                lastIndex = item;
            }
            string newStr = string.Empty;
            foreach (var item in lineStrs)
            {
                newStr += item;
            }
            label.text = newStr;
            str = newStr;
            UpdateCharacterPosition(true);
        }
        len = 0;
        // The runs are found again in the final text and matched to the symbols by order, because
        // the inserted newlines shifted every index.
        for (int i = 0; i < matchCount; i++)
        {
            len = str.IndexOf(symbolPlace, len);
            // Reads the positions cached by the last precise update without recomputing them.
            pos = CalculateSinglePosition(len ,false);
            SymbolInfo symbol = symbols[i];
            Vector2 sympos = new Vector2(pos.x + offsetX, pos.y + offsetY);
            symbol.SetPos(sympos.x, sympos.y);
            len += symbolPlace.Length;
        }
        ClearCharacterPositions();
        // Wraps every run in an NGUI color tag only after all positions have been taken.
        symbolPlace2 = string.Format("[00000000]{0}[-]", symbolPlace);
        str = str.Replace(symbolPlace, symbolPlace2);
        label.text = str;
        return true;
    }

    public float GetSymTxtSizeToPlaceTxtSize()
    {
        return SymTxtSizeToPlaceTxtSize;
    }

    /// <summary>
    /// 计算单个索引位置
    /// </summary>
    public Vector2 CalculateSinglePosition(int index,bool fouceUpdate = true)
    {
        return CalculateSinglePosition(label, label.text, index, fouceUpdate);
    }

    /// <summary>
    /// Returns the midpoint of the two vertices stored for the character at that text index.
    /// </summary>
    public static Vector2 CalculateSinglePosition(UILabel label,string text ,int index, bool fouceUpdate = true)
    {
        if (fouceUpdate)
        {
            _UpdateCharacterPosition(label, text, out mTempVerts, out mTempIndices);
        }
        // Converts a text index into the position of its vertex pair; characters that print no
        // glyph are not in the list.
        index = mTempIndices.IndexOf(index);
        Vector3 pos;
        if (index != -1 && mTempVerts.Count > index * 2 + 1)
        {
            pos = (mTempVerts[index * 2] + mTempVerts[index * 2 + 1]) * 0.5f;
        }
        else
        {
            // When the index has no glyph, the last printed character's midpoint is used.
            pos = (mTempVerts[mTempVerts.Count - 1] + mTempVerts[mTempVerts.Count - 2]) * 0.5f;
        }
        return pos;
    }

    public void UpdateCharacterPosition(bool precise)
    {
        if (precise)
        {

            _UpdateCharacterPosition(label, label.text, out mTempVerts, out mTempIndices);
        }
        else
        {
            NGUIText.PrintApproximateCharacterPositions(label.text, mTempVerts, mTempIndices);
            label.ApplyOffset(mTempVerts, 0);
        }
    }

    /// <summary>
    /// Assigns the label text, then computes exact glyph vertices with the label's print settings.
    /// </summary>
    public static void _UpdateCharacterPosition(UILabel label,string str,out List<Vector3> verts, out List<int> indices)
    {
        label.text = str;
        label.UpdateNGUIText();
        List<Vector3> verts1 = new List<Vector3>();
        List<int> indices1 = new List<int>();
        NGUIText.PrintExactCharacterPositions(str, verts1, indices1);
        verts = verts1;
        indices = indices1;
        // Moves the vertices from top-left-based coordinates to the label's pivot. Example: Center
        // pivot with width 200 and height 100 shifts each vertex by (-100, 50).
        for (int i = 0; i < verts.Count; ++i)
        {
            switch (label.pivot)
            {
                case UIWidget.Pivot.TopLeft: verts[i] += new Vector3(0f, 0f); break;
                case UIWidget.Pivot.Top: verts[i] += new Vector3(-label.width * 0.5f, 0f); break;
                case UIWidget.Pivot.TopRight: verts[i] += new Vector3(-label.width, 0f); break;

                case UIWidget.Pivot.Left: verts[i] += new Vector3(0f, label.height * 0.5f); break;
                case UIWidget.Pivot.Center: verts[i] += new Vector3(-label.width * 0.5f, label.height * 0.5f); break;
                case UIWidget.Pivot.Right: verts[i] += new Vector3(-label.width, label.height * 0.5f); break;

                case UIWidget.Pivot.BottomLeft: verts[i] += new Vector3(0f, label.height); break;
                case UIWidget.Pivot.Bottom: verts[i] += new Vector3(-label.width * 0.5f, label.height); break;
                case UIWidget.Pivot.BottomRight: verts[i] += new Vector3(-label.width, label.height); break;
            }
        }
    }

    /// <summary>
    /// Also clears the font reference held in NGUIText's static state.
    /// </summary>
    private void ClearCharacterPositions()
    {
        mTempVerts.Clear();
        mTempIndices.Clear();
        NGUIText.bitmapFont = null;
    }

    /// <summary>
    /// Lines are detected by exact equality of the midpoints' y, read from the cached positions.
    /// </summary>
    bool CheckIfSameLine(int firstIndex,int SecondIndex)
    {
        Vector3 pos = CalculateSinglePosition(firstIndex,false);
        Vector3 pos1 = CalculateSinglePosition(SecondIndex,false);
        if (pos.y==pos1.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 查找该行开始索引
    /// </summary>
    int FindLineFirstIndex(int index)
    {
        // Steps back one character at a time while the previous one is on the same line. Example:
        // a line starting at 12, from 15: 15, 14, 13, 12; 12 and 11 differ, so 12 is returned.
        if (index>0)
        {
            if (CheckIfSameLine(index,index-1))
            {
                return FindLineFirstIndex(index-1);
            }
            else
            {
                return index;
            }
        }
        return 0;
    }
}
