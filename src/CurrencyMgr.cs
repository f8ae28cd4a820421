/*
 * Holds the gold total, saves it through LocalSave as a string and broadcasts each change; Init
 * loads it and subscribes to AddGold, Clear unsubscribes.
 */
using UnityEngine;

public class CurrencyMgr : Singleton<CurrencyMgr> {
    private const string GOLD = "Gold"; //存储的Key值

    private long m_gold = 0;            //真实的金币数值

    public long Gold {
        get {
            return m_gold;
        }
        set {
            long deltaValue = value - m_gold;
            m_gold = value;
            LocalSave.SetString(GOLD, value.ToString());
            Send.SendMsg(SendType.GoldChange, deltaValue, m_gold);
        }
    }

    public void Init() {
        m_gold = long.Parse(LocalSave.GetString(GOLD, "0"));
        Send.RegisterMsg(SendType.AddGold, OnAddGold);
    }

    public void Clear() {
        Send.UnregisterMsg(SendType.AddGold, OnAddGold);
    }
    #region 监听
    private void OnAddGold(object[] objs) {
        // objs[0] must be a boxed long; a boxed int throws on the cast.
        Gold += (long)objs[0];
    }
    #endregion
}
