/*
 * Coin upgrade row that shows a fixed Gold picture sized 180×220 at the centre and reports state
 * on UpdateStateChange. Each info refresh prints the cost, posts UpdateCoin with the config and
 * shows addcoinCount with a '$/a' suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinUpdateBtn :BaseUpdateBtn
{

    private const string GOODS_NAME = "Gold";
    public CoinUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP) 
        : base(index, _btnGO,_btnInfo, unChooseSP, chooseSP)
    {
        imgGoods.sprite = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", GOODS_NAME);
        imgGoods.gameObject.SetActive(true);
        var rect = imgGoods.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(180, 220);
        rect.anchoredPosition = Vector2.zero;
        sendType = SendType.UpdateStateChange;
    }

    public override void RefreshBtnImg(long curGold)
    {
        base.RefreshBtnImg(curGold);
    }

    public override void RefreshBtnInfo()
    {
        base.RefreshBtnInfo();
        Send.SendMsg(SendType.UpdateCoin, btnInfo);
        Util.SetText(txtLevel, Singleton<GlobalValueMgr>.Instance.addcoinCount,"$/a");
    }
}
