using System.Collections.Generic;

/// <summary>
/// The hot spring: the characters the player has met there.
/// </summary>
public class HotSpringMgr : GameSystem
{
    private List<int> _metCharacterList = new List<int>();
    private bool _hasSpringBuff;

    public event Callback SpringTickEvent;

    /// <summary>
    /// Whether the player is bathing now (a spring buff is on).
    /// </summary>
    public bool HasSpringBuff
    {
        get
        {
            return _hasSpringBuff;
        }
    }

    public static SpringSetting GetSpringSetting()
    {
        return Singleton<ConfigManager>.Instance.SpringSetting.GetConfigById(1);
    }

    private int _totalTakeBathTimes;

    public event Callback OnTotalTakeBathTimesChangedEvent;

    /// <summary>
    /// Baths taken in all.
    /// </summary>
    public int TotalTakeBathTimes
    {
        get { return _totalTakeBathTimes; }
        set
        {
            _totalTakeBathTimes = value;
            if (OnTotalTakeBathTimesChangedEvent != null)
            {
                OnTotalTakeBathTimesChangedEvent();
            }
        }
    }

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
