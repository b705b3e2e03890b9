using System.Collections.Generic;

/// <summary>
/// The hot spring: the characters met there, and whether the player is bathing (a spring buff is on).
/// </summary>
public class ResHotSpringInfoMessage : Message
{
    public List<int> MetCharacterList { get; set; }
    public bool HasSpringBuff { get; set; }
}
