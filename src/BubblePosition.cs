/// <summary>
/// Stores a targetWidget string with float X and Y offsets, with no behavior.
/// </summary>
public class BubblePosition
{
	public string targetWidget;

	public float offsetX;

	public float offsetY;
}
