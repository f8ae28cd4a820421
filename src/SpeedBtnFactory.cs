/*
 * Creator that builds a SpeedUpdateBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedBtnFactory : Creator
{
    public SpeedBtnFactory():base() { }

    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new SpeedUpdateBtn(index,_btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
