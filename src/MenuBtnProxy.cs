/*
 * Drives a menu button's "new" badge from the update buttons in MainWindow that share its
 * sendType. A true message on that sendType shows the badge. A false one hides it unless some
 * matching button is affordable and scrolled out of view. A click hides the badge and scrolls to
 * the first affordable matching button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuBtnProxy : MonoBehaviour {
	public SendType sendType;
	
	private Button btnMenu;
	private Image imgNewUpdate;
	private List<BaseUpdateBtn> baseBtnList;

	private int newIndex;
	private List<int> indexList = new List<int>();
	
	private void Awake() {
		btnMenu = transform.GetComponent<Button>();
		imgNewUpdate = Util.GetChildControl<Image>(gameObject, "imgNewUpdate");
	}

	private void OnEnable() {
		btnMenu.onClick.AddListener(OnBtnMenuClick);
		Send.RegisterMsg(sendType, OnBtnStateChange);
	}

	private void OnDisable() {
		btnMenu.onClick.RemoveListener(OnBtnMenuClick);
		Send.UnregisterMsg(sendType, OnBtnStateChange);
	}
	
	/// <summary>
	/// Start runs after OnEnable, so a false message arriving before this finds an empty indexList
	/// and hides the badge.
	/// </summary>
	private void Start() {
		OnCompleteCreateBtn();
	}
	
	private void OnBtnMenuClick() {
		imgNewUpdate.gameObject.SetActive(false);
		
		foreach (int index in indexList) {
			if (!baseBtnList[index].isUnEnough)
			{
				Send.SendMsg(SendType.ScrollChange, new object[] { index });
				return;
			}	
		}
	}
	
	private void OnBtnStateChange(params object[] objs) {
		bool isShow = (bool) objs[0];

		if (isShow) {
			imgNewUpdate.gameObject.SetActive(true);
			return;
		}
		
		for (int i = 0 ; i < indexList.Count; i++)
		{
			if (!baseBtnList[indexList[i]].isUnEnough && baseBtnList[indexList[i]].isOutView)
				return;
		}
		
		imgNewUpdate.gameObject.SetActive(false);
	}
	
	private void OnCompleteCreateBtn() {
		baseBtnList = BaseWindowWrapper<MainWindow>.Instance.updateBtnList;
		foreach (BaseUpdateBtn btn in baseBtnList)
		{
			if (btn.sendType == sendType) {
				// btn.index is later used as a position in baseBtnList, so it must match the
				// button's place in that list.
				indexList.Add(btn.index);
			}
		}
	}
}
