/*
 * Creator that builds a CubeUpdateBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeBtnFactory : Creator
{
    public CubeBtnFactory():base() { }


    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP,Sprite chooseSP)
    {
        return new CubeUpdateBtn(index, _btnGO, _btnInfo,unChooseSP,chooseSP);
    }
}
