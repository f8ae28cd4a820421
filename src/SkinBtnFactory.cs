/*
 * Creator that builds a SkinUpdateBtn from the given index, row object, config and sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinBtnFactory : Creator
{

    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new SkinUpdateBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
