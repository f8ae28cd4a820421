/*
 * Drives the main screen: it finds its child widgets and sprites, builds one upgrade button per
 * configured entry, and then reacts to global messages. InitMsg registers handlers with Send for
 * experience, gold, grade, scroll, level-up and treasure-chest events, and ClearMsg removes the
 * same set. Pointer input on btnCtrl is not handled here but rebroadcast as CtrlDown, CtrlUp and
 * CtrlDrag messages. The buttons built in CreateUpdateBtn live in updateBtnList, which the gold,
 * refresh and open handlers walk to update each button. The scroll step per column is only known
 * one frame after the buttons are laid out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainWindow : BaseWindowWrapper<MainWindow>
{
    /// <summary>
    /// Filled by CreateUpdateBtn in config index order, skipping entries with no factory;
    /// OnRefreshUpdateBtn finds a button here by its itemID.
    /// </summary>
    public List<BaseUpdateBtn> updateBtnList = new List<BaseUpdateBtn>();
    [HideInInspector]
    public int speedBtnCount;//速度性加成按钮数量
    [HideInInspector]
    public int assistBtnCount;//辅助性技能按钮数量
    [HideInInspector]
    public int gradeBtnCount;//进化性技能数量
    [HideInInspector]
    public int settingBtnCount;//声音震动等其他设置按钮数量

    private Slider sliderGrade;
    private ScrollRect updateBtnSR;
    private RectTransform contentRect;
    private GridLayoutGroup gridLayout;

    private Text txtSpeed;
    private Text txtUpdate;
    private Text txtSkin;
    private float speedPos;
    private float updatePos;
    private float skinPos;
    private float settingPos;
    /// <summary>
    /// Fraction of the horizontal scroll range that one grid column takes; set in CoDelay and
    /// multiplied by a column index in OnScrollChange.
    /// </summary>
    private float interval;

    private RectTransform bgRT;
    private RectTransform sliderGradeRT;
    private RectTransform btnLevelRT;
    private RectTransform collectionRT;
    private Text txtCoin;
    private Text txtGrade;
    private Text txtCollectionGold;
    private Text txtDesc;
    private Text txtAcCoin;

    //按钮的背景选中图片
    [HideInInspector]
    public Sprite bottomBtnChooseSP;
    [HideInInspector]
    public Sprite bottomBtnUnChooseSP;
    /// <summary>
    /// Put back on the level-up button after a click; OnCanLevelUp swaps in midLevelSP.
    /// </summary>
    [HideInInspector]
    public Sprite midUnChoose;
    //广告图片
    private Sprite removeADSP;
    private Sprite unRemoveADSP;
    private Sprite reStoreSP;
    private Sprite unRestoreSP;
    //声音图片
    private Sprite soundOffSP;
    private Sprite soundOnSP;
    [HideInInspector]
    public bool isSound;
    //震动图片
    private Sprite vibrateOffSP;
    private Sprite vibrateOnSP;
    [HideInInspector]
    public bool isVibrate;

    private Sprite midLevelSP;
    private Sprite rankSP;

    private GameObject itemGO;
    private GameObject collectionGO;
    private GameObject upGradeTipGO;
    private GameObject spAddGO;
    private GameObject upSliderGO;
    private EventTrigger btnCtrl;
    private Button btnTeach;
    private Button btnLevelUp;
    private Button btnCollection;
    /// <summary>
    /// 看广告收钱按钮
    /// </summary>
    private Button btnCollectionX2;
    /// <summary>
    /// 宝箱倒计时钥匙按钮
    /// </summary>
    private Button btnOpenCollection;
    private Image imgOpenCollection;
    private Image imgSpeed;
    private Image imgUpdate;
    private Image imgSkin;
    private Image imgLevelUp;
    private Image imgSetting;
    private Image imgSetLogo;
    private Image imgTeach;

    /// <summary>
    /// Set true by OnOpenCollectionPanel and false by OnOpenCollectionBtn.
    /// </summary>
    bool isInit;


    /// <summary>
    /// Looks up every widget by its path under this window, loads the sprites, then builds the
    /// upgrade buttons; the sprite loads must come before CreateUpdateBtn, which passes them to the
    /// factories.
    /// </summary>
    protected override void InitCtrl()
    {
        btnCtrl = Util.GetChildControl<EventTrigger>(gameObject, "btnCtrl");
        bgRT = Util.GetChildControl<RectTransform>(gameObject, "Bg/TopBG");
        btnLevelRT = Util.GetChildControl<RectTransform>(gameObject, "btnLevelUp");
        sliderGradeRT = Util.GetChildControl<RectTransform>(gameObject, "sliderGrade");
        collectionRT = Util.GetChildControl<RectTransform>(gameObject, "btnOpenCollection");

        contentRect = Util.GetChildControl<RectTransform>(gameObject, "UpdateBtnPanel/Content");

        sliderGrade = Util.GetChildControl<Slider>(gameObject, "sliderGrade");
        updateBtnSR = Util.GetChildControl<ScrollRect>(gameObject, "UpdateBtnPanel");
        gridLayout = Util.GetChildControl<GridLayoutGroup>(gameObject, "UpdateBtnPanel/Content");

        btnLevelUp = Util.GetChildControl<Button>(gameObject, "btnLevelUp");
        btnTeach = Util.GetChildControl<Button>(gameObject, "imgTeach/btnTeach");
        btnOpenCollection = Util.GetChildControl<Button>(gameObject, "btnOpenCollection");
        btnCollection = Util.GetChildControl<Button>(gameObject , "CollectionPanel/btnCollection");
        btnCollectionX2 = Util.GetChildControl<Button>(gameObject, "CollectionPanel/btnCollectionX2");

        // Taken from the level-up button itself, so btnLevelUp must be found first.
        imgLevelUp = btnLevelUp.GetComponent<Image>();
        imgTeach = Util.GetChildControl<Image>(gameObject, "imgTeach");
        imgSetLogo = Util.GetChildControl<Image>(gameObject, "btnSetting/imgSetLogo");
        imgOpenCollection = Util.GetChildControl<Image>(gameObject, "btnOpenCollection/imgOpenCollection");

        txtCoin = Util.GetChildControl<Text>(gameObject, "txtCoin");
        txtAcCoin = Util.GetChildControl<Text>(gameObject , "txtAcCoin");
        txtSkin = Util.GetChildControl<Text>(gameObject, "btnSkin/txtSkin");
        txtSpeed = Util.GetChildControl<Text>(gameObject, "btnSpeed/txtSpeed");
        txtUpdate = Util.GetChildControl<Text>(gameObject, "btnUpdate/txtUpdate");
        txtGrade = Util.GetChildControl<Text>(gameObject, "sliderGrade/txtGrade");
        txtDesc = Util.GetChildControl<Text>(gameObject, "CollectionPanel/txtDesc");
        txtCollectionGold = Util.GetChildControl<Text>(gameObject, "CollectionPanel/txtCollectionGold");

        rankSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "rank");
        soundOnSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "sound_On");
        soundOffSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "sound_Off");
        midLevelSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "midLevel");
        removeADSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "RemoveAD");
        reStoreSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "ReStoreAd");
        unRemoveADSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "UnRemoveAd");
        unRestoreSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "UnReStoreAd");
        vibrateOnSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "vibrate_On");
        vibrateOffSP = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "vibrate_Off");

        bottomBtnChooseSP=Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "bottomChoose");
        bottomBtnUnChooseSP=Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "bottomUnChoose");
        midUnChoose=Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", "midUnChoose");

        // transform.Find returns null for a missing path, so reading .gameObject here throws if
        // the hierarchy is renamed.
        spAddGO = transform.Find("spAdd").gameObject;
        upGradeTipGO = transform.Find("txtTitle").gameObject;
        collectionGO = transform.Find("CollectionPanel").gameObject;
        upSliderGO = transform.Find("imgSliderBG/imgUpSlider").gameObject;
        // The template row: it is cloned once per button and kept hidden afterwards.
        itemGO = transform.Find("UpdateBtnPanel/Content/UpdateItem").gameObject;

        CreateUpdateBtn();
    }

    /// <summary>
    /// Runs each time the window is about to open: every button re-reads its info, and the level-up
    /// marker and chest countdown button start hidden.
    /// </summary>
    protected override void OnPreOpen()
    {
       RefreshUpdateBtn();
       upSliderGO.SetActive(false);
       // CurGrade is zero-based, so grade 0 is shown as level 1.
       txtGrade.text = "等级: " + (Singleton<GradeMgr>.Instance.CurGrade + 1);
       txtCoin.text = Singleton<CurrencyMgr>.Instance.Gold.ToString();
       btnOpenCollection.gameObject.SetActive(false);

       // The level-up button stays inert until a CanLevelUp message reaches OnCanLevelUp.
       btnLevelUp.enabled = false;
       // updatePos is not assigned in this class, so it stays 0 and each opening scrolls the list
       // back to its left end.
       updateBtnSR.horizontalNormalizedPosition = updatePos;
       // The rest waits one frame in CoRefreshImg.
       CoDelegator.Coroutine(CoRefreshImg());
    }


    /// <summary>
    /// Runs one frame after opening: sends an AddGold message with zero gold, then shows the touch
    /// guide the first time only.
    /// </summary>
    private IEnumerator CoRefreshImg()
    {
        yield return null;

        string key = "TeachTouch";
        // 0L keeps the boxed payload a long rather than an int.
        Send.SendMsg(SendType.AddGold , new object[] {0L});
        //从记录里找 如果从来没有显示过指导界面则显示指导界面
        if (LocalSave.GetInt(key, 0) == 0)
        {
            // The flag is written before the guide is shown, so the guide is offered at most once.
            LocalSave.SetInt(key, 1);
            // Pauses scaled-time play until OnBtnTeachClick sets the scale back to 1.
            Time.timeScale = 0; 
            imgTeach.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Every listener added here has a matching removal in ClearMsg; both lists must change
    /// together or a handler stays registered after ClearMsg.
    /// </summary>
    protected override void InitMsg()
    {
        btnLevelUp.onClick.AddListener(OnBtnLevelUpClick);
        btnCollection.onClick.AddListener(OnBtnCollectionClick);
        btnCollectionX2.onClick.AddListener(OnBtnCollectionX2Click);
        btnOpenCollection.onClick.AddListener(OnBtnOpenCollectionClick);
        btnTeach.onClick.AddListener(OnBtnTeachClick);
        Util.AddListener(btnCtrl, EventTriggerType.PointerDown, OnCtrlDown);
        Util.AddListener(btnCtrl, EventTriggerType.PointerUp, OnCtrlUp);
        Util.AddListener(btnCtrl , EventTriggerType.Drag , OnCtrlDrag);
        Send.RegisterMsg(SendType.CanLevelUp, OnCanLevelUp);
        Send.RegisterMsg(SendType.ExpChange, OnExpChange);
        Send.RegisterMsg(SendType.SliceSPBox, OnSliceSPBox);
        Send.RegisterMsg(SendType.GoldChange, OnGoldChange);
        Send.RegisterMsg(SendType.GradeChange, OnGradeChange);
        Send.RegisterMsg(SendType.ScrollChange, OnScrollChange);
       
        Send.RegisterMsg(SendType.RefreshUpdateBtn, OnRefreshUpdateBtn);

        Send.RegisterMsg(SendType.OpenCollectionPanel, OnOpenCollectionPanel);
        Send.RegisterMsg(SendType.OpenCollectionBtn, OnOpenCollectionBtn);
    }

    protected override void ClearMsg()
    {
        btnLevelUp.onClick.RemoveListener(OnBtnLevelUpClick);
        btnCollection.onClick.RemoveListener(OnBtnCollectionClick);
        btnCollectionX2.onClick.RemoveListener(OnBtnCollectionX2Click);

        btnOpenCollection.onClick.RemoveListener(OnBtnOpenCollectionClick);
        btnTeach.onClick.RemoveListener(OnBtnTeachClick);
        Util.RemoveListener(btnCtrl, EventTriggerType.PointerDown, OnCtrlDown);
        Util.RemoveListener(btnCtrl, EventTriggerType.PointerUp, OnCtrlUp);
        Util.RemoveListener(btnCtrl, EventTriggerType.Drag, OnCtrlDrag);
        Send.UnregisterMsg(SendType.CanLevelUp, OnCanLevelUp);
        Send.UnregisterMsg(SendType.ExpChange, OnExpChange);
        Send.UnregisterMsg(SendType.SliceSPBox, OnSliceSPBox);
        Send.UnregisterMsg(SendType.GoldChange, OnGoldChange);
        Send.UnregisterMsg(SendType.GradeChange, OnGradeChange);
        Send.UnregisterMsg(SendType.ScrollChange, OnScrollChange);
        Send.UnregisterMsg(SendType.RefreshUpdateBtn, OnRefreshUpdateBtn);
        Send.UnregisterMsg(SendType.OpenCollectionPanel, OnOpenCollectionPanel);
        Send.UnregisterMsg(SendType.OpenCollectionBtn, OnOpenCollectionBtn);
    }

    /// <summary>
    /// Arms the level-up button: highlighted sprite, enabled component and the upward slider
    /// marker.
    /// </summary>
    private void OnCanLevelUp(params object[] objs)
    {
        imgLevelUp.sprite = midLevelSP;
        btnLevelUp.enabled = true;
        upSliderGO.SetActive(true);
        // The text tip only appears while CurGrade is 0 or 1, the first two grades.
        if (Singleton<GradeMgr>.Instance.CurGrade < 2)
        {
           upGradeTipGO.SetActive(true);
        }
    }

    private void OnExpChange(params object[] objs)
    {
        // objs[1] is the current experience and objs[2] the amount needed, both boxed longs; the
        // 1f makes the division float, so 30 of 120 gives 0.25 instead of 0. A zero objs[2] gives
        // infinity or NaN.
        sliderGrade.value = (long)(objs[1]) * 1f / (long)(objs[2]);
    }

    private void OnGoldChange(params object[] objs)
    {
        // objs[1] must be a boxed long; unboxing any other type throws.
        long aimGold = (long) (objs[1]);
        // The proxy animates the main coin label toward the new total, while txtAcCoin is set at
        // once.
        SingletonMonoBehavior<CurrencyChangeProxy>.Instance.SetTarget(aimGold);
        txtAcCoin.text = Singleton<ToolMgr>.Instance.AcCoin(aimGold);
        // Each button gets the new total through RefreshBtnImg.
        for (int i = 0; i < updateBtnList.Count; i++)
        {
            updateBtnList[i].RefreshBtnImg(aimGold);
        }
    }

    private void OnGradeChange(params object[] objs)
    {
        // objs[1] is a boxed int grade, shown one higher as in OnPreOpen.
        txtGrade.text = "等级:" + ((int)objs[1] + 1);
    }

    /// <summary>
    /// 刷新宝箱界面
    /// </summary>
    /// <param name="objs"></param>
    private void OnOpenCollectionPanel(params object[] objs)
    {
        long sumGold = (long)objs[0];
        // A total of zero leaves the panel closed and isInit unchanged.
        if (sumGold == 0)
        {
            return;
        }

        isInit = true;
        txtDesc.gameObject.SetActive(true);
        // Shows the panel with its description visible; OnOpenCollectionBtn hides that
        // description.
        collectionGO.SetActive(true);
        txtCollectionGold.text = Singleton<ToolMgr>.Instance.AcCoin(sumGold);
    }

   

    private void OnOpenCollectionBtn(params object[] objs)
    {
        // Shows the timed key button with the total in objs[0] (a boxed long), vibrating first
        // when vibration is on.
        isInit = false;
        txtDesc.gameObject.SetActive(false);
        txtCollectionGold.text = Singleton<ToolMgr>.Instance.AcCoin((long)objs[0]);

        if (Singleton<GlobalValueMgr>.Instance.IsVibrate)
        {
            Handheld.Vibrate();
        }

        // Scale and fill are reset to full so a repeat message restarts the countdown from 1.
        btnOpenCollection.transform.localScale = Vector3.one;
        imgOpenCollection.fillAmount = 1;
        btnOpenCollection.gameObject.SetActive(true);
        // The earlier countdown is killed so its completion can't hide this button. SetUpdate(true)
        // uses unscaled time, so the 10-second countdown runs even while timeScale is 0.
        imgOpenCollection.DOKill();
        // If the button is tapped first, the tween keeps running and its completion hides the
        // already hidden button again.
        imgOpenCollection.DOFillAmount(0, 10).SetUpdate(true).OnComplete(() =>
        {
            btnOpenCollection.gameObject.SetActive(false);
        });
    }

    private void OnScrollChange(params object[] objs)
    {
        // interval is set in CoDelay once the rows are laid out; objs[0] must be a boxed int.
        updateBtnSR.DOHorizontalNormalizedPos(interval * (int)objs[0], 0.5f);
    }

    /// <summary>
    /// Disarms the button before sending LevelUpClick; a disabled Button component ignores clicks,
    /// so one CanLevelUp allows one LevelUpClick.
    /// </summary>
    private void OnBtnLevelUpClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundUpdate");
        }
        imgLevelUp.sprite = midUnChoose;
        btnLevelUp.enabled = false;
        upGradeTipGO.SetActive(false);
        upSliderGO.SetActive(false);
        Send.SendMsg(SendType.LevelUpClick);
    }

    private void OnSliceSPBox(params object[] objs)
    {

        // objs[0] is a boxed long amount shown as the "+" label.
        long num = (long)objs[0];
        // A pooled label is taken under spAddGO; it is returned to the pool when its float ends.
        GameObject addGO = Singleton<ObjectPool>.Instance.Get("Prop/", "txtSPAdd", spAddGO.transform);
        addGO.SetActive(true);
        addGO.GetComponent<Text>().text = "+" + num;
        // Floats to anchored y 100 over one second; the tween uses scaled time, so it halts while
        // timeScale is 0.
        addGO.GetComponent<RectTransform>().DOAnchorPosY(100, 1).OnComplete(() =>
        {
            OnAddComplete(addGO);
        });
    }

    private void OnAddComplete(GameObject addGO)
    {
        Singleton<ObjectPool>.Instance.Return(addGO);
    }

    /// <summary>
    /// Takes the plain collection: closes the panel and sends CollectionClick with no SDK callback.
    /// </summary>
    private void OnBtnCollectionClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        }
        collectionGO.SetActive(false);
        Send.SendMsg(SendType.CollectionClick);
    }

    private void OnBtnCollectionX2Click()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        }
        
        // The callback is stored before SDKCallBack(-1) is called; the doubled collection only
        // goes through when it reports true.
        SingletonMonoBehavior<PlatformControl>.Instance.sdkCallBack=CollectionX2CallBack;
        SingletonMonoBehavior<PlatformControl>.Instance.SDKCallBack(-1);
    }

    public void CollectionX2CallBack(bool result)
    {
        // A false result leaves the panel open, so the plain collection is still offered.
        if (result)
        {
            collectionGO.SetActive(false);
            Send.SendMsg(SendType.Collection2XClick);
        }
    }

    private void CollectionX2(string str)
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        }
        Send.SendMsg(SendType.Collection2XClick);
    }

    /// <summary>
    /// Reopens the collection panel from the key button and hides that button; the panel keeps the
    /// total last written to txtCollectionGold.
    /// </summary>
    private void OnBtnOpenCollectionClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        }
        

        collectionGO.SetActive(true);
        btnOpenCollection.gameObject.SetActive(false);
    }

    private void OnBtnTeachClick()
    {
        if (Singleton<GlobalValueMgr>.Instance.IsSound)
        {
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        } 
        
        // Undoes the pause set in CoRefreshImg.
        Time.timeScale = 1;
        imgTeach.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones itemGO once per config entry into the same parent, picks a factory by the entry's
    /// BtnType and hands it the index, the clone, the entry and two sprites (unchosen or off first,
    /// chosen or on second).
    /// </summary>
    private void CreateUpdateBtn()
    {

        updateBtnList.Clear();
        // Clones copy the template's active state, so it is switched on before cloning and off
        // after.
        itemGO.SetActive(true);
        // The count comes from RefBtn.cacheMap while entries are read from
        // UpdateBtnMgr.btnInfoList at the same index, so that list must hold at least as many
        // entries.
        for (int i = 0, count = RefBtn.cacheMap.Count; i < count; i++)
        {
            GameObject go = Instantiate(itemGO, Vector3.zero, Quaternion.identity, itemGO.transform.parent);
           
            BaseUpdateBtn baseUpdateBtn = null;
            switch (Singleton<UpdateBtnMgr>.Instance.btnInfoList[i].btnType)
            {
                case BtnType.CoinUpdateBtn: 
                    baseUpdateBtn = new CoinBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , bottomBtnUnChooseSP , bottomBtnChooseSP);
                    assistBtnCount++;
                    break;
                case BtnType.CubeUpdateBtn:
                    baseUpdateBtn = new CubeBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , bottomBtnUnChooseSP , bottomBtnChooseSP);
                    assistBtnCount++;
                    break;
                case BtnType.Skin:
                    baseUpdateBtn = new SkinBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , bottomBtnUnChooseSP , bottomBtnChooseSP);
                    gradeBtnCount++;
                    break;
                case BtnType.OffLineUpdateBtn:
                    baseUpdateBtn = new OffLineBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , bottomBtnUnChooseSP , bottomBtnChooseSP);
                    gradeBtnCount++;
                    break;
                case BtnType.Speed:
                    baseUpdateBtn = new SpeedBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , bottomBtnUnChooseSP , bottomBtnChooseSP);
                    speedBtnCount ++;
                    break;
                case BtnType.Vibrate:
                    baseUpdateBtn = new VibrateBtnFactory().CreateGradeBtn(i, go, Singleton<UpdateBtnMgr>.Instance.btnInfoList[i], vibrateOffSP, vibrateOnSP);
                    settingBtnCount ++;
                    break;
                case BtnType.Sound:
                    baseUpdateBtn = new SoundBtnFactory().CreateGradeBtn(i, go, Singleton<UpdateBtnMgr>.Instance.btnInfoList[i], soundOffSP , soundOnSP);
                    settingBtnCount ++; 
                    break;
                case BtnType.Rank:
                    // Rank shows the same sprite in both states.
                    baseUpdateBtn = new RankBtnFactory().CreateGradeBtn(i , go , Singleton<UpdateBtnMgr>.Instance.btnInfoList[i] , rankSP , rankSP);
                    settingBtnCount ++;
                    break;
                case BtnType.RemoveAd:
                    baseUpdateBtn = new RemoveADFactory().CreateGradeBtn(i, go, Singleton<UpdateBtnMgr>.Instance.btnInfoList[i], unRemoveADSP, removeADSP);
                    settingBtnCount ++;
                    break;
                case BtnType.ReStore:
                    baseUpdateBtn = new ReStoreBtnFactory().CreateGradeBtn(i, go, Singleton<UpdateBtnMgr>.Instance.btnInfoList[i], unRestoreSP, reStoreSP);
                    settingBtnCount ++;
                    break;
            }

            if (baseUpdateBtn != null)
            {

                updateBtnList.Add(baseUpdateBtn);
            }
            else
            {
                // Types with no case here leave an unused clone and log this error.
                Debug.LogError("Add BtnType in "+i+"Is Null");
            }
        }
        itemGO.SetActive(false);        
        // The scroll interval needs the laid-out sizes, which CoDelay reads a frame later.
        CoDelegator.Coroutine(CoDelay());
    }

    private IEnumerator CoDelay()
    {
        yield return null;
        // Same normalized position per row as TagBtnMgr.CalcuItemInterval.
        interval = (gridLayout.cellSize.x + gridLayout.spacing.x) / (contentRect.rect.width - updateBtnSR.viewport.rect.width);
        // CompleteGrade is sent only once interval is ready.
        Send.SendMsg(SendType.CompleteGrade);
    }

    private void RefreshUpdateBtn()
    {
        for (int i = 0; i < updateBtnList.Count; i++)
        {
            updateBtnList[i].RefreshBtnInfo();
            
        }
    }

    private void OnRefreshUpdateBtn(params object[] objs)
    {
        // objs[0] is a boxed int itemID; only the first matching button is refreshed, and an
        // unknown id does nothing.
        int index = (int)objs[0];
        for (int i = 0; i < updateBtnList.Count; i++)
        {
            if (updateBtnList[i].itemID == index)
            {
                updateBtnList[i].RefreshBtnInfo();
                break;
            }
        }
    }

    void OnApplicationQuit()
    {
        Send.SendMsg(SendType.QuitGame);
    }

    void OnApplicationPause()
    {
        // Sends the same QuitGame message as OnApplicationQuit.
        Send.SendMsg(SendType.QuitGame);
    }

    private void OnCtrlDown(BaseEventData data)
    {
        // The pointer event data is passed on unchanged as the message payload.
        Send.SendMsg(SendType.CtrlDown , data);
    }

    private void OnCtrlUp(BaseEventData data)
    {
       Send.SendMsg(SendType.CtrlUp , data);
    }

    private void OnCtrlDrag(BaseEventData data)
    {
        Send.SendMsg(SendType.CtrlDrag , data);
    }
}
