/// <summary>
/// Bits of Buff.Flag and SceneBuff.Flag; 0x2 marks a negative effect.
/// </summary>
[System.Flags]
public enum BuffFlag
{
    EffectNegative = 0x2,
    Negative = EffectNegative,
}
