/*
 * Runs a timed speed boost from a button. A click while idle hands SpeedUpdateCallBack to
 * PlatformControl and calls its SDKCallBack. A true result sets speedType, clears
 * UpdateBtnMgr.isCanSpeedUp, broadcasts the multiplier on SpeedUpdate, tints the button and starts
 * a one-second countdown. When the countdown ends it broadcasts 1, restores the flag, the colour
 * and the text, and returns speedType to NONE. speedType is the shared state: RefreshImg and
 * OnSpeedChange read it to pick the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class SpeedUpdateBtn : BaseUpdateBtn
{
    enum SpeedType
    {
        NONE,
        DOUBLE,
        THRID
    }
    private const string GOODS_NAME = "Speed";
    SpeedType speedType;
    Coroutine CoSpeed;
    TimeSpan timeSpan;
    bool isADReady;

    Image imgBtnGO;

    public SpeedUpdateBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo,Sprite unChooseSP,Sprite chooseSP) : base(index,_btnGO, _btnInfo, unChooseSP, chooseSP)
    {
        sendType = SendType.SpeedStateChange;
        // speedTime is taken as seconds, so 90 gives 00:01:30.
        timeSpan = new TimeSpan(0,0,_btnInfo.speedTime);
        isUnEnough = false;

        imgBtnGO = _btnGO.GetComponent<Image>(); 

        // The sprite name ends with the multiplier as an integer, so multiplyValue 2 loads
        // "Speed2".
        imgGoods.sprite = Singleton<LocalAssetMgr>.Instance.Load_UISprite("UI/Sprite", GOODS_NAME + ((int)btnInfo.multiplyValue)); 
        
        imgGoods.gameObject.SetActive(true);
        RectTransform rtGoods = imgGoods.GetComponent<RectTransform>();
        rtGoods.sizeDelta = new Vector2(180,220);
        rtGoods.anchoredPosition = Vector2.zero;
          

       speedType = SpeedType.NONE;
        txtLevel.gameObject.SetActive(false);
        txtTime.gameObject.SetActive(true);
        txtCost.gameObject.SetActive(false);
        imgAd.gameObject.SetActive(true);
        // Shows the full duration while idle, so 90 seconds reads "01:30".
        txtTime.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");

        // This button also receives its own SpeedUpdate broadcasts.
        Send.RegisterMsg(SendType.SpeedUpdate, OnSpeedChange);
    }

    public override void RefreshBtnInfo()
    {
       base.RefreshBtnInfo();
        Send.SendMsg(this.sendType, new object[] { false});
    }

    public override void RefreshBtnImg(long curGold)
    {
         // curGold is ignored.
         Send.SendMsg(SendType.SpeedStateChange, new object[] { false }); 
    }

    public override void RefreshImg()
    {
        // chooseSP is shown only while no boost runs.
        if(speedType != SpeedType.NONE)
        {
            isADReady = false;
        }
        else
        {
            isADReady = true;
        }
        imgUpdate.sprite = isADReady?chooseSP: unChooseSP;
    }


    protected override void OnUpdateBtnClick()
    {
        // Blocks a second request while a boost runs.
        if (!isADReady || speedType != SpeedType.NONE) return;
        if (Singleton<GlobalValueMgr>.Instance.IsSound)       
            SingletonMonoBehavior<SoundMgr>.Instance.PlaySound("SoundClick");
        
        if ((int)btnInfo.multiplyValue == 2)
        {
            // The callback is assigned before the call so the reply reaches SpeedUpdateCallBack;
            // multiplier 2 sends -3, any other sends -4.
            SingletonMonoBehavior<PlatformControl>.Instance.sdkCallBack = SpeedUpdateCallBack;
            SingletonMonoBehavior<PlatformControl>.Instance.SDKCallBack(new object[] { -3 }); 
        }
        else
        {
            SingletonMonoBehavior<PlatformControl>.Instance.sdkCallBack = SpeedUpdateCallBack;
            SingletonMonoBehavior<PlatformControl>.Instance.SDKCallBack(new object[] { -4});
        }      
    }
    public void SpeedUpdateCallBack(bool result)
    {
        // A false result leaves the button idle.
        if (result)
        {
            Reward(string.Empty);
        }
    }
    void Reward(string str)
    {    
        // Stops any earlier countdown so two never run together.
        if (CoSpeed != null)
        {
            CoDelegator.StopCoroutineEx(CoSpeed);
        }
        Speed();     
    }
    void Speed()
    {
        Singleton<UpdateBtnMgr>.Instance.isCanSpeedUp = false;
    
        if ((int)btnInfo.multiplyValue == 2)
        {
            speedType = SpeedType.DOUBLE;
        }
        else
        {
            speedType = SpeedType.THRID;
        }
        
        // speedType is set before this broadcast, so OnSpeedChange on this button switches the
        // sprite to unChooseSP.
        Send.SendMsg(SendType.SpeedUpdate, new object[] { (int)btnInfo.multiplyValue });
        CoSpeed = CoDelegator.Coroutine(CoRecoverSpeed());
        imgBtnGO.color = new Color32(37, 223, 249, 255);
    }
    IEnumerator CoRecoverSpeed()
    {
        float curTime = 0;
        // curTime counts up and time counts down; 90 seconds means 90 one-second waits, ending on
        // "00:00".
        int totalSecond = (int)timeSpan.TotalSeconds, time = totalSecond;

        while (curTime < totalSecond)
        {
            yield return new WaitForSeconds(1);
            curTime++;
            --time;

            TimeSpan tempTS = new TimeSpan(0, 0, time);
            txtTime.text = tempTS.Minutes.ToString("00") + ":" + tempTS.Seconds.ToString("00");
        }
     
        // Broadcasting 1 ends the boost for the listeners.
        Send.SendMsg(SendType.SpeedUpdate, new object[] { 1 });
        Singleton<UpdateBtnMgr>.Instance.isCanSpeedUp = true;
        speedType = SpeedType.NONE;
        imgBtnGO.color = new Color32(255, 255, 255, 255);
        txtTime.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
       
    }

    private void OnSpeedChange(object[] objs)
    {
        if (speedType != SpeedType.NONE)
            imgUpdate.sprite = unChooseSP;
    }
}
