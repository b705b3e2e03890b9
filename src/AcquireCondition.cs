/// <summary>
/// 获得条件: a GirlMeetType and the count it needs.
/// </summary>
[System.Serializable]
public struct AcquireCondition
{
    public int type;
    public int count;
}
