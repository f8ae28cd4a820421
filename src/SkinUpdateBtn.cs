/*
 * Skin row with two ways to open: the player's grade reaches unLockLevel, or the ad path succeeds.
 * Either way the skin is first unlocked for free, and after that its upgrades cost gold. Unlocks
 * persist in PlayerPrefs under 'LOCKLEVEL_' plus prefabID, where 1 means unlocked, and a skin's ad
 * offer needs the previous prefabID saved as unlocked. Refreshes post UpdateSkin and
 * RefreshUpdateBtn so the next row re-evaluates, and RefreshBtnImg triggers the free unlock itself
 * once the grade allows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinUpdateBtn : BaseUpdateBtn
{
     SkinState skinState;

    public SkinUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP) 
        : base(index, _btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        sendType = SendType.SkinStateChange;
        int state = PlayerPrefs.GetInt("LOCKLEVEL_" + prefabID);
        if(state != 0)
        {
            // A saved unlock drops the level to 0, so the grade checks below treat the skin as
            // open.
            unLockLevel = 0;
        }
        // Saves the unlock only when the grade is strictly above the level; an equal grade still
        // counts as unlocked in the skinState line below but is saved later in RefreshBtnInfo.
        if (unLockLevel < Singleton<UpdateBtnMgr>.Instance.curGrade)
        {
            PlayerPrefs.SetInt("LOCKLEVEL_" + prefabID, 1);
        }
        skinState = unLockLevel > Singleton<UpdateBtnMgr>.Instance.curGrade ? SkinState.Lock : SkinState.UnLock;
        imgGoods.sprite =  Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", prefabID.ToString());
        imgGoods.gameObject.SetActive(true);
    }

    public override void RefreshBtnInfo()
    {
        base.RefreshBtnInfo();
        Send.SendMsg(SendType.UpdateSkin, btnInfo);
        if(unLockLevel > Singleton<UpdateBtnMgr>.Instance.curGrade)
        {
            // Grade too low: the cost label shows the required level as unLockLevel + 1 with 'LV',
            // e.g. 4 for an unLockLevel of 3.
            Util.SetText(txtCost, unLockLevel + 1, "LV");
            if(prefabID != 0)
            {
                int unlock = PlayerPrefs.GetInt("LOCKLEVEL_" + prefabID);
                // The ad icon replaces the cost only when this skin is not saved as unlocked but
                // the previous prefabID is.
                if(unlock != 1)
                {
                    int state = PlayerPrefs.GetInt("LOCKLEVEL_" + (prefabID - 1));
                    if (prefabID != 0 && state == 1)
                    {
                        txtCost.gameObject.SetActive(false);
                        imgAd.gameObject.SetActive(true);
                    }
                }
            }  
        }
        else
        {
            // Grade reached: saves the unlock, restores the cost label and asks row id + 1 to
            // refresh, since that row's ad offer depends on this saved state.
            PlayerPrefs.SetInt("LOCKLEVEL_" + prefabID, 1);
            txtCost.gameObject.SetActive(true);
            imgAd.gameObject.SetActive(false);
            Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id +1);
        }
   
        txtLevel.text = Singleton<GlobalValueMgr>.Instance.skinSpeedDic[prefabID].ToString("0.00") + " m/s";
    }

    public override void RefreshBtnImg(long curGold)
    {
        // Locked by grade: only greys the button and skips the base refresh, so no state message
        // is posted.
        if (unLockLevel > Singleton<UpdateBtnMgr>.Instance.curGrade)
        {
            imgUpdate.sprite = unChooseSP;
        }
        else
        {
            // Grade reached but the skin is still Lock or has no knifeDic entry: clicks on the
            // player's behalf, which takes the free-unlock path.
            if (skinState == SkinState.Lock)
            {
                OnUpdateBtnClick();
            }
            else
            {
                if (!Singleton<KnifeCreateMgr>.Instance.knifeDic.ContainsKey(prefabID))
                {
                    OnUpdateBtnClick();
                }
            }
            base.RefreshBtnImg(curGold);
        }
    }


    protected override void OnUpdateBtnClick()
    {

        if(unLockLevel > Singleton<UpdateBtnMgr>.Instance.curGrade)
        {
            // The ad path is offered only after the previous skin is saved as unlocked; prefabID 0
            // has no predecessor.
            if (prefabID != 0)
            {
                int state = PlayerPrefs.GetInt("LOCKLEVEL_" + (prefabID - 1));
                if (state == 0)
                {
                    return;
                }
            }
            SingletonMonoBehavior<PlatformControl>.Instance.sdkCallBack = SkinUpdateCallBack;
            // The ad result comes back through SkinUpdateCallBack.
            SingletonMonoBehavior<PlatformControl>.Instance.SDKCallBack(-2);
        }
        else
        {
            if (skinState == SkinState.Lock)
            {
                // Free unlock: posts UnLockKnife, refreshes this row and posts AddGold 0 without
                // going through the paid path.
                Send.SendMsg(SendType.UnLockKnife, prefabID);
                skinState = SkinState.UnLock;
                Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id);
                Send.SendMsg(SendType.AddGold, 0L);
            }
            else
            {
                if (!Singleton<KnifeCreateMgr>.Instance.knifeDic.ContainsKey(prefabID))
                {
                    Send.SendMsg(SendType.UnLockKnife, prefabID);
                    skinState = SkinState.UnLock;
                    Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id);
                    Send.SendMsg(SendType.AddGold, 0L);
                }
                else
                {
                    base.OnUpdateBtnClick();
                }
            }
        }
    }

    /// <summary>
    /// Handles the ad result; on false nothing changes and the skin stays locked.
    /// </summary>
    public void SkinUpdateCallBack(bool result)
    {
        if (result)
        {
            PlayerPrefs.SetInt("LOCKLEVEL_" + prefabID, 1);
            imgAd.gameObject.SetActive(false);
            txtCost.gameObject.SetActive(true);

            // Zeroing the level keeps the skin open for this session even before the grade reaches
            // it.
            unLockLevel = 0;
            Send.SendMsg(SendType.UnLockKnife, prefabID);
            skinState = SkinState.UnLock;
            Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id);
            Send.SendMsg(SendType.RefreshUpdateBtn, btnInfo.id + 1);
            if (Singleton<GlobalValueMgr>.Instance.IsSound)
            {
                SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundUpdate");
            }
        }
    }
}
