using System.Collections.Generic;

/// <summary>
/// The VIP levels whose gift the player has claimed; sent at game start and after each claim.
/// </summary>
public class ResVipGiftInfoMessage : Message
{
    public List<int> GettedList { get; set; }
}
