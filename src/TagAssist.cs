/// <summary>
/// Tab button for the Assist section; it sets its type after the shared setup.
/// </summary>
public class TagAssist : BaseTagBtn {
	protected override void Awake() {
		base.Awake();
		btnType = TagBtnType.Assist;
	}
}
