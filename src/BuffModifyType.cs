/// <summary>
/// How TimeOffsetBuff changes the dying countdown.
/// </summary>
public enum BuffModifyType
{
    Add = 0,
    Reset = 1,
    ResetToInit = 2,
}
