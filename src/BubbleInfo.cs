/// <summary>
/// Holds two public integers, textId and side, with no behavior or validation.
/// </summary>
public class BubbleInfo
{
	public int textId;

	public int side;
}
