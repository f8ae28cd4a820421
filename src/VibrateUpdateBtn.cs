/*
 * Toggles the global vibration setting from a button. The constructor sets the initial state by
 * passing the current IsVibrate flag and a fixed size to SettingBtnValue. Both refresh methods do
 * nothing, so only a click changes the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrateUpdateBtn : BaseUpdateBtn
{
    public VibrateUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo,Sprite unChooseSP,Sprite chooseSP) : base(index,_btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        sendType = SendType.None;
        isUnEnough = false;

        SettingBtnValue(Singleton<GlobalValueMgr>.Instance.IsVibrate, new Vector2(180, 220));
    }

    public override void RefreshBtnInfo()
    {
        return;
    }

    public override void RefreshBtnImg(long curGold)
    {
        return;
    }

    protected override void OnUpdateBtnClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");

        // Each click flips the stored flag, and the sprite follows it: chooseSP when on,
        // unChooseSP when off.
        if (Singleton<GlobalValueMgr>.Instance.IsVibrate)
        {
            Singleton<GlobalValueMgr>.Instance.IsVibrate = false;
            imgUpdate.sprite = unChooseSP;
        }
        else
        {
            Singleton<GlobalValueMgr>.Instance.IsVibrate = true;
            imgUpdate.sprite = chooseSP;
        }
    }
}
