/*
 * Cube upgrade row capped at item level 15. It shows a Cube picture, and each refresh posts
 * UpdateCube and shows createcubeTime to two decimals with 's/a'. Once the cap is reached, the row
 * freezes for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeUpdateBtn:BaseUpdateBtn
{
    private bool isMaxLevel;
    private const int MAX_LEVEL = 15;
    private const string GOODS_NAME = "Cube";
    public CubeUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP) 
        : base(index, _btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        imgGoods.sprite = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", GOODS_NAME);
        imgGoods.gameObject.SetActive(true);
        var rect = imgGoods.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(157, 70);
        rect.anchoredPosition = new Vector2(0, 24.3f);
        sendType = SendType.UpdateStateChange;
    }

    public override void RefreshBtnInfo()
    {
        if (isMaxLevel)
        {
            return;
        }
        base.RefreshBtnInfo();
        Send.SendMsg(SendType.UpdateCube, btnInfo);
        Util.SetText(txtLevel, Singleton<GlobalValueMgr>.Instance.createcubeTime.ToString("0.00"),"s/a");
    }

    public override void RefreshBtnImg(long curGold)
    {
        if (isMaxLevel)
        {
            return;
        }
        base.RefreshBtnImg(curGold);
        // Runs after the base refresh so the max-level sprite and 'Max' text override what the
        // base set.
        OnMaxLevel();
    }
    void OnMaxLevel()
    {
        if(btnInfo.ItemLevel >= MAX_LEVEL)
        {
            // Once this is set, both refresh methods return at once, so the disabled button and
            // 'Max' text are never overwritten.
            isMaxLevel = true;
            btnUpdate.enabled = false;
            imgUpdate.sprite = unChooseSP;
            txtCost.text = "Max";
        }
    }
}
