/*
 * Creator that builds a RemoveADBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveADFactory : Creator
{
    public RemoveADFactory() : base() { }
    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new RemoveADBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
