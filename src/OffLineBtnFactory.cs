/*
 * Creator that builds an OffLineUpdateBtn from the given index, row object, config and sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class OffLineBtnFactory : Creator
{


    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new OffLineUpdateBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
