/*
 * Creator that builds a SoundUpdateBtn, passing the index, row object, config and both sprites
 * straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBtnFactory : Creator
{
    public SoundBtnFactory() : base() { }
    public override BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO, UpdateBtnInfo _btnInfo, Sprite unChooseSP, Sprite chooseSP)
    {
        return new SoundUpdateBtn(index, _btnGO, _btnInfo, unChooseSP, chooseSP);
    }
}
