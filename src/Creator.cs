/*
 * Abstract factory that each row kind implements to build its BaseUpdateBtn subclass.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Creator
{
    public abstract BaseUpdateBtn CreateGradeBtn(int index, GameObject _btnGO,UpdateBtnInfo _btnInfo,Sprite unChooseSP,Sprite chooseSP);
}
