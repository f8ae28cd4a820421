/// <summary>
/// Numbered event kinds that count up by one from TimeUpdate at 1, so inserting a member here
/// shifts the number of every later member.
/// </summary>
public enum SendType
{
    TimeUpdate = 1,
    LoadingProgress,
    SignChane,
    GradeChange,
    ExpChange,
    GoldChange,
    ScoreChange,
    RoleChange,
    RecycleChild,
    UpdateSpeed,
    UpdateCoin,
    UpdateCube,
    UpdateSkin,
    UpdateBtnClick,
    RefreshUpdateBtn,
    CanLevelUp,
    AddGold,//金币铲升级奖励
    AddGradeExp,//经验铲升级奖励
    LevelUpClick,//升级界面开始升级
    CollectionClick,//收集界面
    Collection2XClick,//广告双倍收集
    LevelUp,
    CollectionGold,//一键收集
    CollectionOpen,//收集开启
    OpenCollectionPanel,
    OpenCollectionBtn,
    SpeedUpdate,
    RecoverSpeed,//返回常速
    UnLockKnife,
    SpeedChange,
    PhoneChange,
    QuitGame,
    OffLineUpdate,//离线更新
    SpeedStateChange,
    UpdateStateChange,
    SkinStateChange,
    SetStateChange,
    CompleteBtnCreate,//生成完成按钮
    ScrollChange,//滚动广告视图中
    /// <summary>
    /// None is not zero: its value comes from its place in the list, and a default SendType is
    /// zero, which matches no member.
    /// </summary>
    None,//无事发生
    ReLoadScene,//重新加载场景
    SliceSPBox,//箱子碎开
    LangChange,
    CompleteGrade,//完成该等级区域
    JumpTag,//跳块
    TagBtnClick,//点击按钮
    CtrlDown,
    CtrlDrag,
    CtrlUp,
}
