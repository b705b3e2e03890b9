using System.Collections.Generic;

/// <summary>
/// 静血装: the energy the player has put into each static blood. Health and fight power of a
/// static blood come from its config.
/// </summary>
public class StaticBloodMgr : GameSystem
{
    public enum ChangeType
    {
        Energy,
    }

    private Dictionary<int, int> _energyDict = new Dictionary<int, int>();

    /// <summary>
    /// Change kind and the id of the character that wears the static blood.
    /// </summary>
    public event Callback<ChangeType, int> InfoChangedEvent;
    public event Callback OnCanStaticBloodCharacterListChangedEvent;

    private List<int> _canStaticBloodCharacters = new List<int>();

    /// <summary>
    /// The characters whose static blood can be upgraded now.
    /// </summary>
    public List<int> CanStaticBloodCharacters
    {
        get { return _canStaticBloodCharacters; }
    }

    public bool IsSystemOpend
    {
        get { return GameManager.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.StaticBlood); }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        _energyDict.Clear();
    }

    public bool IsCanUpgradeStaticBlood(int charId)
    {
        return _canStaticBloodCharacters.Contains(charId);
    }

    public bool IsOtherCharacterCanStaticBlood(int curCharId)
    {
        return _canStaticBloodCharacters.Count > 1 || _canStaticBloodCharacters.Count == 1 && _canStaticBloodCharacters[0] != curCharId;
    }

    public int GetTotalEnergy(int staticBloodId)
    {
        int energy = 0;
        _energyDict.TryGetValue(staticBloodId, out energy);
        return energy;
    }

    /// <summary>
    /// 0 for no static blood (id 0) or an unknown id.
    /// </summary>
    public static int GetHp(int staticBloodId)
    {
        StaticBloodConfig config = ConfigManager.Instance.StaticBloodConfig.FindConfigById(staticBloodId);
        return config != null ? config.Hp : 0;
    }

    public static float GetFightPower(int staticBloodId)
    {
        StaticBloodConfig config = ConfigManager.Instance.StaticBloodConfig.FindConfigById(staticBloodId);
        return config != null ? config.FightPower : 0;
    }
}
