/*
 * Holds one table row as a map from column name to text and converts cells only when read.
 * BaseRefDataMgr fills each row through LoadByLine and keys it by the column GetFirstKeyName
 * returns, which subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 配置表行基类：保存一行的列值，并按列名读出各类型的值（数字为不变区域格式，列表项以 '|' 分隔，枚举按名字）。
/// </summary>
public class RefBase
{
    private const char LIST_SPLIT = '|';
    private Dictionary<string, string> values;

    /// <summary>
    /// The column whose value keys the table's map.
    /// </summary>
    public virtual string GetFirstKeyName()
    {
        return "ID";
    }

    public virtual void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        // The row's dictionary is kept as given; until this runs, values is null and every getter
        // fails.
        values = _value;
    }

    public int GetInt(string column)
    {
        string value = GetString(column);
        // An empty or missing cell gives 0; any other non-numeric text makes int.Parse throw.
        return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    public float GetFloat(string column)
    {
        string value = GetString(column);
        return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An empty string for a missing column.
    /// </summary>
    public string GetString(string column)
    {
        string value;
        return values.TryGetValue(column, out value) ? value : string.Empty;
    }

    public object GetEnum(string column, Type type)
    {
        // An empty or unknown name throws, since Enum.Parse takes only an existing member name.
        return Enum.Parse(type, GetString(column));
    }

    public List<T> GetList<T>(string column, Type type)
    {
        List<T> list = new List<T>();
        string value = GetString(column);
        if (value.Length == 0)
        {
            return list;
        }
        // For example, "1|2|3" with type int gives 1, 2 and 3; T must match the type converted to,
        // or the cast throws.
        string[] items = value.Split(LIST_SPLIT);
        for (int i = 0; i < items.Length; i++)
        {
            list.Add((T)Convert.ChangeType(items[i], type, CultureInfo.InvariantCulture));
        }
        return list;
    }
}
