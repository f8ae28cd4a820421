/*
 * Toggle-style row with no cost or level text, laid out centred at 180×220 with its sprite chosen
 * by IsVibrate. Both refresh methods do nothing, and a click only plays the click sound when sound
 * is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankBtn :BaseUpdateBtn
{
    public RankBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
         : base(index, _btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        sendType = SendType.None;
        isUnEnough = false;
        SettingBtnValue(Singleton<GlobalValueMgr>.Instance.IsVibrate, new Vector2(180, 220));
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
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        }
       
    }
}
