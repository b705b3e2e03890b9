/// <summary>
/// 需要的道具和数量
/// </summary>
[System.Serializable]
public struct ItemNeed
{
    public int id;
    public int count;
}
