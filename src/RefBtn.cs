/*
 * Holds one row of button data read from a table, with a static map from ID to row that GetRef
 * reads from. The map is passed to Co_LoadGeneric in RefDataMgr.Init.
 */
using System.Collections.Generic;

public class RefBtn : RefBase
{
    public static Dictionary<int, RefBtn> cacheMap = new Dictionary<int, RefBtn>();
    public BtnType BtnType; 
	public string BtnDesc;
    public float CoinMultiple;
    public float BaseValue;
    public float MultiplyValue;
    public int ID; 
	public int UnLockLevel;
	public int BaseCoin;
    public int PrefabID;
    public int SpeedUpTime; 
	/// <summary>
	/// Names the ID column as the first key for the row.
	/// </summary>
	public override string GetFirstKeyName()
    {
        return "ID";
    }
    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        // The base call runs with the row and line number before the column reads below.
        base.LoadByLine(_value, _line);
        ID = GetInt("ID");
        BtnType = (BtnType) GetEnum("BtnType", typeof(BtnType));
        BtnDesc = GetString("BtnDesc");
        UnLockLevel = GetInt("UnLockLevel");
        BaseCoin = GetInt("BaseCoin");
        PrefabID = GetInt("PrefabID");
        CoinMultiple = GetFloat("CoinMultiple");
        BaseValue = GetFloat("BaseValue");
        MultiplyValue = GetFloat("MultiplyValue");
        SpeedUpTime = GetInt("SpeedUpTime");
    }


    public static RefBtn GetRef(int _id)
    {
          RefBtn _ref;
          if (cacheMap.TryGetValue(_id, out _ref))
              return _ref;
          // On a miss, TryGetValue leaves _ref null, so an unknown ID is logged and null is
          // returned.
          if (_ref == null)
              UnityEngine.Debug.LogError("error RefBtn key:" + _id);
          return _ref;
    }
}
