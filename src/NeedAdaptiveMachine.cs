/// <summary>
/// Serializable pairing of an AdaptiveMachine with integer left and right offsets.
/// </summary>
[System.Serializable]
public class NeedAdaptiveMachine
{
    public AdaptiveMachine machine;
    public int leftOffset;
    public int rightOffset;
}
