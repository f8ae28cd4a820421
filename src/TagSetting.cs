/*
 * Settings tab button: on top of the shared background swap, it loads its own icon sprites and
 * swaps the icon instead of recoloring the text when its highlight changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagSetting : BaseTagBtn {
	private Image imgIcon;
	
	private Sprite spChooseSet;
	private Sprite spUnChooseSet;
	
	protected override void Awake() {
		base.Awake();
		btnType = TagBtnType.Setting;
		
		imgIcon = Util.GetChildControl<Image>(gameObject, "imgSetLogo");
		spChooseSet = LocalAssetMgr.Instance.Load_UISprite("UI/Sprite", "set_Choose");
		spUnChooseSet = LocalAssetMgr.Instance.Load_UISprite("UI/Sprite", "set_UnChoose");
	}

	protected override void ChangeTag(bool isChoose) {
		imgIcon.sprite = isChoose ? spChooseSet : spUnChooseSet;
	}
}
