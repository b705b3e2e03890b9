/// <summary>
/// The player's pet: level, experience and today's satiety.
/// </summary>
public class ResPetInfoMessage : Message
{
    public PetDataBean PetData { get; set; }
}
