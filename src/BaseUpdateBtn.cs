/*
 * Drives one row of an upgrade list. The constructor binds the row's child controls by path and
 * copies its config, RefreshBtnInfo prints the cost, and RefreshBtnImg swaps the sprite by
 * affordability and posts state on sendType. A click, when gold covers costCoin, posts
 * UpdateBtnClick and AddGold 0. Subclasses set sendType after this constructor and override the
 * virtual methods. The isSendMsg flag ties clicks to refreshes, so an affordable off-screen row is
 * announced once per purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseUpdateBtn
{
    protected float coinMultiple;
    protected int unLockLevel;
    protected int baseCoin;
    protected int prefabID;


    public BtnType btnType;
    public int itemID;
    public int index;
    protected Button btnUpdate;
    protected UpdateBtnInfo btnInfo;
    protected Sprite unChooseSP;
    protected Sprite chooseSP;
    public Image imgUpdate;
    protected Image imgAd;
    protected Image imgGoods;
    protected Text btnDesc;
    protected Text txtLevel;
    protected Text txtCost;
    protected Text txtTime;
    protected Text txtMoney;
    protected GameObject btnGO;
    /// <summary>
    /// True while costCoin exceeds the gold passed to RefreshBtnImg; toggle-style subclasses force
    /// it false.
    /// </summary>
    public bool isUnEnough;
    public bool isOutView;
    /// <summary>
    /// Allows one 'affordable' notice while the row is off screen; it is cleared after sending and
    /// set again by a successful click.
    /// </summary>
    protected bool isSendMsg;
    public SendType sendType; 
    public BaseUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        btnUpdate = Util.GetChildControl<Button>(_btnGO, "btnUpdate");
        btnDesc = Util.GetChildControl<Text>(_btnGO,"txtDesc");
        txtLevel = Util.GetChildControl<Text>(_btnGO, "txtLevel");
        txtCost = Util.GetChildControl<Text>(_btnGO, "btnUpdate/txtCost");
        txtTime = Util.GetChildControl<Text>(_btnGO, "txtTime");
        txtMoney = Util.GetChildControl <Text>(_btnGO,"txtMoney");
        imgUpdate = Util.GetChildControl<Image>(_btnGO, "btnUpdate");
        imgAd = Util.GetChildControl<Image>(_btnGO,"btnUpdate/imgAd");
        imgGoods = Util.GetChildControl<Image>(_btnGO,"imgGoods");
        btnGO = _btnGO;
        this.index = index;
        this.btnInfo = _btnInfo;
        itemID = btnInfo.id;
        btnType = _btnInfo.btnType;
        Util.SetText(btnDesc, btnInfo.btnDesc);
        coinMultiple = btnInfo.coinMultiple;
        unLockLevel = btnInfo.unLockLevel;
        prefabID = btnInfo.prefabID;
        this.unChooseSP = unChooseSP;
        this.chooseSP = chooseSP;

        isUnEnough = true;
        isSendMsg = true;
        isOutView = true;
        txtMoney.gameObject.SetActive(false);
        txtTime.gameObject.SetActive(false);
        imgAd.gameObject.SetActive(false);
        imgGoods.gameObject.SetActive(false);
        btnUpdate.onClick.AddListener(OnUpdateBtnClick);
    }
    public virtual void RefreshBtnInfo()
    {
        txtCost.text = Singleton<ToolMgr>.Instance.AcCoin(btnInfo.costCoin);
    }


    public virtual void RefreshBtnImg(long curGold)
    {
        float maxPosX = 2.3f;
        // Example: costCoin 500 with 499 gold gives true and the unchosen sprite; 500 gold gives
        // false.
        isUnEnough = btnInfo.costCoin > curGold;
        imgUpdate.sprite = isUnEnough ? unChooseSP : chooseSP;
        // A row whose world x lies within ±2.3 counts as in view: it posts false and skips the
        // notice logic below.
        if(btnGO.transform.position.x >= -maxPosX && btnGO.transform.position.x <= maxPosX)
        {
            Send.SendMsg(sendType, false);
            isOutView = false;
            return;
        }
        isOutView = true;
        // Off screen, an affordable row posts true only once until isSendMsg is reset, while an
        // unaffordable one posts false on every call.
        if (isSendMsg && !isUnEnough)
        {
            Send.SendMsg(sendType, true);
            isSendMsg = false;
        }
        else if (isUnEnough)
        {
            Send.SendMsg(sendType, false);
        }
    }

    protected virtual  void OnUpdateBtnClick()
    {
        if(Singleton<CurrencyMgr>.Instance.Gold >= btnInfo.costCoin)
        {
            if (Singleton<GlobalValueMgr>.Instance.IsSound)
            {
                SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundUpdate");
            }
                
            Send.SendMsg(SendType.UpdateBtnClick, btnInfo);
            Send.SendMsg(SendType.AddGold,0L);
            // Re-arms the off-screen notice so the next affordable refresh posts true again.
            isSendMsg = true;
        }
    }
    /// <summary>
    /// Lays the row out as a centred toggle: hides the level and cost text, resizes the button and
    /// shows chooseSP when isOpen.
    /// </summary>
    protected void SettingBtnValue(bool isOpen, Vector2 size)
    {
        txtLevel.gameObject.SetActive(false);
        txtCost.gameObject.SetActive(false);
        RectTransform rect = btnUpdate.GetComponent<RectTransform>();
        rect.anchoredPosition = Vector2.zero;
        rect.sizeDelta = size;
        imgUpdate.sprite = isOpen ? chooseSP : unChooseSP;
    }
    public virtual void RefreshImg()
    {
        
    }
}
