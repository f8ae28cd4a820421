/*
 * Sound on/off toggle row, centred at 180×220 with its sprite chosen by IsSound. Its refreshes do
 * nothing, and each click flips IsSound and the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundUpdateBtn : BaseUpdateBtn
{
    public SoundUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP) 
        : base(index, _btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        sendType = SendType.None;
        isUnEnough = false;
        SettingBtnValue(Singleton<GlobalValueMgr>.Instance.IsSound, new Vector2(180, 220));
    }

    public override void RefreshBtnInfo()
    {
 
    }

    public override void RefreshBtnImg(long curGold)
    {
  
    }

    protected override void OnUpdateBtnClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            Singleton<GlobalValueMgr>.Instance.IsSound = false;
            imgUpdate.sprite = unChooseSP;
        }
        else
        {
            // The click sound plays only when turning sound on; turning it off is silent.
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
            Singleton<GlobalValueMgr>.Instance.IsSound = true;
            imgUpdate.sprite = chooseSP;
        }
    }
}
