/// <summary>
/// Upgrades the BengYu (hogyoku power) of a character.
/// </summary>
public class ReqUpGradeMessage : Message
{
    public int HeroId { get; set; }
}
