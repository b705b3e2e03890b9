/// <summary>
/// A character id paired with its remaining HP, both settable integers.
/// </summary>
public class SyncHp
{
    public int CharId { get; set; }
    public int LeftHp { get; set; }
}
