using System.Collections.Generic;

/// <summary>
/// The soul resonances the player has unlocked.
/// </summary>
public class ResSoulResonanceListMessage : Message
{
    public List<SoulResonanceInfo> SoulResonanceList { get; set; }
}
