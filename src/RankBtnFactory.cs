/*
 * Creator that builds a RankBtn, passing the index, row object, config and both sprites straight
 * through.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankBtnFactory : Creator
{
    public RankBtnFactory() : base() { }

    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new RankBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
