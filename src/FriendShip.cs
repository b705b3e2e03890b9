/// <summary>
/// 一个已激活的羁绊等级和它加的属性
/// </summary>
public class FriendShip
{
    /// <summary>
    /// Starts empty, so an unknown level id yields a friendship that adds no attributes.
    /// </summary>
    private CharacterAttributes _attributes = new CharacterAttributes();

    public FriendShip(int levelId)
    {
        FriendshipLevelConfig config = ConfigManager.Instance.FriendshipLevel.FindConfigById(levelId);
        // A missing level config returns here, before any attribute is added.
        if (config == null)
        {
            return;
        }
        AttributeTypeValueEx[] attributes = config.Attributes;
        for (int i = 0; i < attributes.Length; i++)
        {
            _attributes.Add(attributes[i], 1, 1f);
        }
    }

    public CharacterAttributes Attributes
    {
        get { return _attributes; }
    }
}
