/*
 * Creator that builds a ReStoreBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReStoreBtnFactory : Creator
{
    public ReStoreBtnFactory() : base() { }
    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new ReStoreBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
