using System.Collections.Generic;

/// <summary>
/// 玄羽共鸣: the soul resonances the player has unlocked and the ones selected to take into battle.
/// </summary>
public class SoulResonanceMgr : GameSystem
{
    private Dictionary<int, SoulResonanceInfo> _soulResonanceDict = new Dictionary<int, SoulResonanceInfo>();
    private List<int> _selectSoulResonanceList = new List<int>();

    public event Callback OnSelectedSoulResonanceChangedEvent;

    /// <summary>
    /// Open once the player holds a soul resonance.
    /// </summary>
    public bool IsSystemOpen
    {
        get { return HasUnlockedSoulResonance(); }
    }

    public bool HasUnlockedSoulResonance()
    {
        return _soulResonanceDict.Count > 0;
    }

    public List<int> SelectSoulResonanceList
    {
        get { return _selectSoulResonanceList; }
    }

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResSoulResonanceListMessage += ResSoulResonanceList;
    }

    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            network.Protocol.OnResSoulResonanceListMessage -= ResSoulResonanceList;
        }
    }

    private void ResSoulResonanceList(Message message)
    {
        ResSoulResonanceListMessage rs = message as ResSoulResonanceListMessage;
        for (int i = 0; i < rs.SoulResonanceList.Count; i++)
        {
            UpdateSoulResonance(rs.SoulResonanceList[i]);
        }
    }

    /// <summary>
    /// The unlocked soul resonances' ids.
    /// </summary>
    public List<int> SoulResonanceIds
    {
        get { return new List<int>(_soulResonanceDict.Keys); }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        _soulResonanceDict.Clear();
        _selectSoulResonanceList.Clear();
    }

    /// <summary>
    /// Adds an unlocked resonance, or replaces the one with the same id.
    /// </summary>
    public void UpdateSoulResonance(SoulResonanceInfo info)
    {
        _soulResonanceDict[info.Id] = info;
    }

    /// <summary>
    /// Null for a resonance the player has not unlocked.
    /// </summary>
    public SoulResonanceInfo GetSoulResonance(int id)
    {
        SoulResonanceInfo info = null;
        _soulResonanceDict.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// Whether a battle system takes soul resonances along, as its system config says.
    /// </summary>
    public static bool IsSupport(BattleSystemType systemType)
    {
        SystemGlobalConfig config = SystemGlobalConfigs.GetSystemGlobalConfig(systemType);
        return config != null && config.SoulResonance == 1;
    }
}
