/*
 * Animation reference data. LoadByLine fills one record from a row that maps column names to
 * values, reading the ID from the AnimID column and four float lists. GetRef looks up records by
 * ID in the static cacheMap, which the shown code only reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class RefAnim : RefBase
{
    public int ID;
    public float MovePos;
    public float Scale;
    public List<float> CoinPos;
    public List<float> ChildPos;
    public List<float> WallPos;
    public List<float> TeachPos;

    static public Dictionary<int, RefAnim> cacheMap = new Dictionary<int, RefAnim>();
    public override string GetFirstKeyName() { return "AnimID"; }




    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        base.LoadByLine(_value, _line);
        ID = GetInt("AnimID");
        MovePos = GetFloat("MovePos");
        Scale = GetFloat("Scale");
        ChildPos = GetList<float>("ChildPos", typeof(float));
        CoinPos = GetList<float>("CoinPos", typeof(float));
        WallPos = GetList<float>("WallPos", typeof(float));
        TeachPos = GetList<float>("TeachPos", typeof(float));


    }

    /// <summary>
    /// Returns the cached record, or logs an error and returns null when the ID is not in cacheMap.
    /// </summary>
    public static RefAnim GetRef(int _id)
    {
        RefAnim reff = null;
        if (cacheMap.TryGetValue(_id, out reff))
        {
            return reff;
        }
        else
        {
            if (reff == null)
                Debug.LogError("error RefAnim key:" + _id);
            return reff;
        }
    }

}
