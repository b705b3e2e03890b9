/// <summary>
/// A system buff held by the player. CharacterId 0 marks a global buff that applies to every
/// character.
/// </summary>
public class BuffInfo
{
    public int Id { get; set; }
    public int Level { get; set; }
    /// <summary>
    /// Ten-thousandths on top of 1, so 2000 gives 1.2 times the configured values.
    /// </summary>
    public int Enhance { get; set; }
    public int CharacterId { get; set; }
}
