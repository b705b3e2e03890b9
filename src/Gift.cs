/// <summary>
/// One item of a VIP level's gift.
/// </summary>
[System.Serializable]
public class Gift
{
    public int id;
    public int count;
}
