using UnityEngine;

/// <summary>
/// 等级管理器：等级（从 0 开始）与经验，两者都存档；经验够了可以升级。
/// </summary>
public class GradeMgr : Singleton<GradeMgr>
{
    private const string GRADE = "Grade";       //存储的Key值
    private const string GRADE_EXP = "GradeExp";
    private const long BASE_EXP = 100;          //每级所需经验的基数

    private int m_curGrade;
    private long m_exp;

    public int CurGrade
    {
        get
        {
            return m_curGrade;
        }
    }

    /// <summary>
    /// What the current grade needs: 100 at grade 0, 200 at grade 1, and so on.
    /// </summary>
    private long NeedExp
    {
        get
        {
            return BASE_EXP * (m_curGrade + 1);
        }
    }

    public void Init()
    {
        m_curGrade = LocalSave.GetInt(GRADE);
        m_exp = long.Parse(LocalSave.GetString(GRADE_EXP, "0"));
        InitMsg();
    }

    public void Clear()
    {
        ClearMsg();
    }

    /// <summary>
    /// Pushes the saved grade and experience to the listeners on every entry into Main.
    /// </summary>
    public void StartBattle()
    {
        Send.SendMsg(SendType.GradeChange, 0, m_curGrade);
        Send.SendMsg(SendType.ExpChange, 0L, m_exp, NeedExp);
        CheckCanLevelUp();
    }

    private void InitMsg()
    {
        Send.RegisterMsg(SendType.AddGradeExp, OnAddGradeExp);
        Send.RegisterMsg(SendType.LevelUpClick, OnLevelUpClick);
    }

    private void ClearMsg()
    {
        Send.UnregisterMsg(SendType.AddGradeExp, OnAddGradeExp);
        Send.UnregisterMsg(SendType.LevelUpClick, OnLevelUpClick);
    }

    /// <summary>
    /// CanLevelUp goes out whenever the experience suffices for the grade.
    /// </summary>
    private void CheckCanLevelUp()
    {
        if (m_exp >= NeedExp)
        {
            Send.SendMsg(SendType.CanLevelUp);
        }
    }

    #region 监听
    private void OnAddGradeExp(params object[] objs)
    {
        // objs[0] is a boxed int.
        long deltaExp = (int)objs[0];
        m_exp += deltaExp;
        LocalSave.SetString(GRADE_EXP, m_exp.ToString());
        Send.SendMsg(SendType.ExpChange, deltaExp, m_exp, NeedExp);
        CheckCanLevelUp();
    }

    private void OnLevelUpClick(params object[] objs)
    {
        // The experience the old grade needed is spent; any surplus stays.
        long spent = NeedExp;
        m_curGrade++;
        m_exp -= spent;
        LocalSave.SetInt(GRADE, m_curGrade);
        LocalSave.SetString(GRADE_EXP, m_exp.ToString());
        Send.SendMsg(SendType.GradeChange, 1, m_curGrade);
        Send.SendMsg(SendType.ExpChange, -spent, m_exp, NeedExp);
        CheckCanLevelUp();
    }
    #endregion
}
