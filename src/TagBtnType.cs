/// <summary>
/// Button tags numbered from zero, so None is the default value.
/// </summary>
public enum TagBtnType
{
    None,
    Speed,
    Assist,
    Grade,
    Setting
}
