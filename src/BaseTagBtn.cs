/*
 * Shared behaviour for the tab buttons of a scrolling panel, where each subclass sets btnType
 * after calling base.Awake. A click plays the click sound when sound is on and broadcasts
 * TagBtnClick, which scrolls the panel. It then broadcasts JumpTag, which every enabled tab button
 * receives to set its own highlight on or off. Listeners are attached only while the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseTagBtn : MonoBehaviour {
	private Button btnTag;

	protected Image imgTag;
	protected TagBtnType btnType;
	protected Text txtName;

	protected Sprite spChoose;
	protected Sprite spUnChoose;

	protected Color32 colorChoose = new Color32(3, 11, 28, 255);
	protected Color32 colorUnChoose = new Color32(128, 126, 121, 255);
	
	protected virtual void Awake() {
		txtName = Util.GetChildControl<Text>(gameObject, "txt");
		btnTag = transform.GetComponent<Button>();
		imgTag = transform.GetComponent<Image>();

		spChoose = LocalAssetMgr.Instance.Load_UISprite("UI/Sprite", "midChoose");
		spUnChoose = LocalAssetMgr.Instance.Load_UISprite("UI/Sprite", "midUnChoose");
	}

	private void OnEnable() {
		btnTag.onClick.AddListener(OnBtnTagClick);
		Send.RegisterMsg(SendType.JumpTag, OnScrollPosChange);
	}

	private void OnDisable() {
		btnTag.onClick.RemoveListener(OnBtnTagClick);
		Send.UnregisterMsg(SendType.JumpTag, OnScrollPosChange);
	}
	
	protected void OnBtnTagClick() {
		if (GlobalValueMgr.Instance.IsSound) {
			SoundMgr.Instance.PlaySound("SoundClick");
		}
		Send.SendMsg(SendType.TagBtnClick, new object[] {btnType});
		// JumpTag is also sent directly, so the highlight changes at once instead of waiting for
		// the scroll position to cross a section boundary.
		Send.SendMsg(SendType.JumpTag, new object[] {btnType});
	}
	
	protected void OnScrollPosChange(params object[] objs) {
		TagBtnType type = (TagBtnType)objs[0];
		bool isChoose = (type == btnType);
		imgTag.sprite = isChoose ? spChoose : spUnChoose;
		ChangeTag(isChoose);
	}

	/// <summary>
	/// Subclasses may override this; TagSetting swaps an icon instead of recoloring the text.
	/// </summary>
	protected virtual void ChangeTag(bool isChoose) {
		txtName.color = isChoose ? colorChoose : colorUnChoose;
	}
}
