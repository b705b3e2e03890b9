// Stand-in for the game's NGUI grid variant UIGridSpec: a UIGrid as the game uses it.
public class UIGridSpec : UIGrid
{
}
