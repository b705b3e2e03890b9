// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (only its name is used).
public class tk2dSpriteCollectionData
{
}
