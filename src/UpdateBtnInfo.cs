/*
 * Holds one upgrade button's settings copied from a RefBtn row, plus its level saved in LocalSave
 * under the button id. Setting ItemLevel writes the level back. costCoin is worked out in the
 * constructor from the loaded level.
 */
using UnityEngine;

public class UpdateBtnInfo
{
    public string btnDesc;
    public BtnType btnType;
    public int id;
    public int unLockLevel;
    public int prefabID;
    public int speedTime;
    public long baseCoin;
    public long costCoin;
    public float coinMultiple;
    public float baseValue;
    public float multiplyValue;
    private int m_itemLevel;

    public UpdateBtnInfo(RefBtn refBtn)
    {
        id = refBtn.ID;
        unLockLevel = refBtn.UnLockLevel;
        btnDesc = refBtn.BtnDesc;
        baseCoin = refBtn.BaseCoin;
        btnType = refBtn.BtnType;
        prefabID = refBtn.PrefabID;
        coinMultiple = refBtn.CoinMultiple;
        baseValue = refBtn.BaseValue;
        multiplyValue = refBtn.MultiplyValue;
        speedTime = refBtn.SpeedUpTime;
        // The level has to be loaded before CostFunction runs, because the cost depends on it.
        m_itemLevel = LocalSave.GetInt(id);
        CostFunction();
    }
    public int ItemLevel
    {
        get
        {
            return m_itemLevel;
        }
        set
        {
            m_itemLevel = value;
            // Setting the level leaves costCoin as it was; callers run CostFunction afterwards, as
            // the click handler does.
            LocalSave.SetInt(id, value);
        }
    }
    public void CostFunction()
    {
        // The cost is cut to a whole number after it is multiplied. With baseCoin 100 and
        // multiple 1.5, level 0 costs 150 and level 1 costs 225.
        costCoin = (long)(baseCoin * Mathf.Pow(coinMultiple, ItemLevel + 1));
    }

}
