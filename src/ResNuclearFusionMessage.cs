/// <summary>
/// The reactor's answer: ReturnInfo 0 on success, the operation type and the item made.
/// </summary>
public class ResNuclearFusionMessage : Message
{
    public int ReturnInfo { get; set; }
    public int Type { get; set; }
    public ItemInfo ItemInfo { get; set; }
}
