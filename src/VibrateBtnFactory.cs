/*
 * Creator that builds a VibrateUpdateBtn from the given index, row object, config and both
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrateBtnFactory : Creator
{
    public VibrateBtnFactory() : base() { }

    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new VibrateUpdateBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
