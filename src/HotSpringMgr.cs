using System.Collections.Generic;
using UnityEngine;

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

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResHotSpringInfoMessage += ResHotSpringInfo;
        Singleton<LevelManager>.Instance.LevelStartEvent += ShowSpa;
    }

    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            network.Protocol.OnResHotSpringInfoMessage -= ResHotSpringInfo;
        }
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelStartEvent -= ShowSpa;
        }
    }

    private void ResHotSpringInfo(Message message)
    {
        ResHotSpringInfoMessage rs = message as ResHotSpringInfoMessage;
        _metCharacterList = rs.MetCharacterList;
        _hasSpringBuff = rs.HasSpringBuff;
        ShowSpa();
    }

    /// <summary>
    /// The main level's hot spring: the fog lifts on the met characters while the player bathes.
    /// </summary>
    private void ShowSpa()
    {
        SpaScene spa = Object.FindObjectOfType<SpaScene>();
        if (spa != null)
        {
            spa.Play(_hasSpringBuff);
        }
    }

    public override void OnLogout()
    {
        _metCharacterList.Clear();
    }
}
