/*
 * Creator that builds a CoinUpdateBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBtnFactory : Creator
{
    public CoinBtnFactory():base() { }


    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new CoinUpdateBtn(index, _btnGO,_btnInfo, unChooseSP, chooseSP);
    }
}
