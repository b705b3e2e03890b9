using System.Collections.Generic;

/// <summary>
/// The hot spring: the characters the player has met there.
/// </summary>
public class HotSpringMgr : GameSystem
{
    private List<int> _metCharacterList = new List<int>();

    public List<int> MetCharacterList
    {
        get
        {
            return _metCharacterList;
        }
    }

    public override void OnLogout()
    {
        _metCharacterList.Clear();
    }
}
