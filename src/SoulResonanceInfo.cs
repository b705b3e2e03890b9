/// <summary>
/// One soul resonance the player has unlocked.
/// </summary>
public class SoulResonanceInfo
{
    public int Id { get; set; }
    public int Level { get; set; }
}
