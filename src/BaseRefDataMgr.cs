/*
 * Reads a tab-separated text table from Resources into a dictionary, one TRef per data row, keyed
 * by that row's value in the TRef's key column. LoadGeneric does all the work at once.
 * Co_LoadGeneric runs the same load for int-keyed maps and then yields once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 配置表加载基类：表是 Resources 下以类名命名的文本，首行为列名，其后每行一条，Tab 分隔；
/// 每行生成一个 TRef，按其首键列的值存入 map。
/// </summary>
public class BaseRefDataMgr<T> : Singleton<T> where T : ISingleton, new()
{
    /// <summary>
    /// Loads the table as a routine to wait on.
    /// </summary>
    public IEnumerator Co_LoadGeneric<TRef>(Dictionary<int, TRef> map) where TRef : RefBase, new()
    {
        // The whole table is loaded before the single yield, so waiting on this routine adds only
        // one step after the work is done.
        LoadGeneric(map);
        yield return null;
    }

    /// <summary>
    /// Loads the table at once.
    /// </summary>
    public void LoadGeneric<TKey, TRef>(Dictionary<TKey, TRef> map) where TRef : RefBase, new()
    {
        // The asset name is the row type's name; for example, RefLanguage rows are read from the
        // text asset "RefLanguage".
        string tableName = typeof(TRef).Name;
        TextAsset asset = Resources.Load<TextAsset>(tableName);
        if (asset == null)
        {
            // On a missing table the map is left as it was.
            Debug.LogError("error table not found: " + tableName);
            return;
        }
        string[] lines = asset.text.Split('\n');
        // Trimming '\r' lets files with CRLF line ends give clean column names and cells.
        string[] header = lines[0].TrimEnd('\r').Split('\t');
        for (int line = 1; line < lines.Length; line++)
        {
            string text = lines[line].TrimEnd('\r');
            // Blank lines, such as the one after a final newline, are skipped, but the line index
            // still counts them.
            if (text.Length == 0)
            {
                continue;
            }
            string[] cells = text.Split('\t');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int i = 0; i < header.Length; i++)
            {
                // A short row gets empty strings for its missing columns; cells beyond the header
                // are dropped.
                row[header[i]] = i < cells.Length ? cells[i] : string.Empty;
            }
            TRef item = new TRef();
            item.LoadByLine(row, line);
            // The key text is converted with the invariant culture, so "12" becomes int 12. A
            // later row with the same key replaces the earlier one.
            TKey key = (TKey)Convert.ChangeType(row[item.GetFirstKeyName()], typeof(TKey), CultureInfo.InvariantCulture);
            map[key] = item;
        }
    }
}
