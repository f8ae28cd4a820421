/*
 * Offline-time upgrade row that reports state on SkinStateChange. Each info refresh prints the
 * cost, posts OffLineUpdate with the config and shows OffLineTime followed by ' h'.
 */
using UnityEngine;

public class OffLineUpdateBtn : BaseUpdateBtn
{
    public OffLineUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
        : base(index, _btnGO, _btnInfo, unChooseSP, chooseSP)
    {
       
        sendType = SendType.SkinStateChange;
    }

    public override void RefreshBtnImg(long curGold)
    {

        base.RefreshBtnImg(curGold);
    }

    public override void RefreshBtnInfo()
    {
        base.RefreshBtnInfo();
        Send.SendMsg(SendType.OffLineUpdate, btnInfo);
        txtLevel.text = Singleton<GlobalValueMgr>.Instance.OffLineTime + " h";
    }
}
