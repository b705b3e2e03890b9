/*
 * Manages a per-character upgrade track for the main player, where each id packs a stage and a
 * star as stage * 100 + star. Server messages drive the state: the percentage-list message stores
 * the star thresholds, opens the system and rebuilds the list of characters that can upgrade now.
 * OnLevelUpCommand checks a character locally and sends a request, and the result message writes
 * the new id to that character, rechecks it and refreshes the attributes. Item and character
 * events recheck eligibility only while the system is open. Listeners learn of changes through
 * three events.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BengYuZhiLiMgr : GameSystem
{
    /// <summary>
    /// Network handlers are attached here at construction, while game-manager handlers wait for
    /// Init; Destroy detaches both sets.
    /// </summary>
    public BengYuZhiLiMgr()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResPercentageListMessage += OnResPercentageListMsg;
        protocol.OnResUpGradeResultMessage += OnResUpGradeResultMsg;
    }

    /// <summary>
    /// Raised only when a character enters or leaves the eligible list, not on every recheck.
    /// </summary>
    public event Callback OnCanBengYuZhiLiChangedEvent;
    /// <summary>
    /// Carries what changed (character switch, total stars, settings, upgrade or breach) and the id
    /// of the character concerned.
    /// </summary>
    public event Callback<ChangeType, int> InfoChangedEvent;
    public event Callback AttributesChangedEvent;

    /// <summary>
    /// Stays false until a percentage-list message arrives. Until then CanUpgradeBengYu returns
    /// NotOpen, GetBengYuZhiLiAttr returns empty attributes, and the item and character handlers do
    /// nothing.
    /// </summary>
    private bool _isSystemOpen = false;
    /// <summary>
    /// Replaced whole by each percentage-list message. Both readers walk it in list order and stop
    /// at the first StarNum above the player's total, so they treat StarNum as rising.
    /// </summary>
    private List<PercentageInfo> percentInfos = new List<PercentageInfo>();
    private int _curBengYuId = 0;
    /// <summary>
    /// Ids whose last CanUpgradeBengYu check gave Success. Only CheckCharacterCanBengYu changes it,
    /// and it never adds an id twice.
    /// </summary>
    private List<int> _canBengYuZhiLiCharacters = new List<int>();
    public List<int> CanBengYuZhiLiCharacters
    {
        get { return _canBengYuZhiLiCharacters; }
    }


    private CharacterAttributesMin _attributes = new CharacterAttributesMin();
    public CharacterAttributesMin Attributes { get { return _attributes; } }

    public CharacterAttributesMin NextAttributes
    {
        get
        {
            // At the last id this yields the current config, so the next attributes equal the
            // current ones.
            HogyokuPowerConfig config = GetNextLevelBengYuConfig(CurBengYuId); ;
            return config.Attributes;
        }
    }

    public int CurBengYuId
    {
        get
        {
            if (_curBengYuId == 0 && Global.DEBUG)
            {
                Debug.LogWarning("_curSoulPressId not init");
            }
            return _curBengYuId;
        }
        set
        {
            // Returning early on an unchanged id skips the config lookup and the rebuild of the
            // material list.
            if (_curBengYuId == value)
            {
                return;
            }
            _curBengYuId = value;
            // Cleared first so item ids needed by the previous id stop triggering
            // OnItemInfoChanged.
            _relationItemList.Clear();
            HogyokuPowerConfig config = GetHogyokuPowerConfig(_curBengYuId);
            ItemNeed[] needs = config.NeedItem;
            for (int i = 0; i < needs.Length; i++)
            {
                _relationItemList.Add(needs[i].id);
            }
        }
    }

    public void UpdateEffect()
    {
        // Clearing before Set leaves exactly the current config's attributes, with nothing carried
        // over from an earlier id.
        _attributes.Clear();
        CharacterAttributesMin hogyokuAttributes = GetHogyokuPowerConfig(_curBengYuId).Attributes;
        _attributes.Set(hogyokuAttributes);
        if (AttributesChangedEvent != null)
        {
            AttributesChangedEvent();
        }
    }
    /// <summary>
    /// 当前在修炼的角色id在改变
    /// </summary>
    public void ChageCharacter()
    {
        if (InfoChangedEvent != null)
        {
            InfoChangedEvent(ChangeType.ChracterChage, CurCharacterId);
        }
    }


    public static float GetBengYuZhiLiPower(CharacterAttributesMin attributes)
    {
        GlobalSetting gs = Singleton<ConfigManager>.Instance.GlobalSetting.GetConfigById(1);
        AttributeFightAbilityFactor factor = gs.FightAbilityFactor;
        // Crit scales only the attack term. Example with atk 100 and atk factor 2, crit 0.1 and
        // crit factor 1, def 50 and def factor 1, hp 1000 and hp factor 0.1, sta 0: 220 + 50 + 100
        // = 370, times 0.02 gives 7.4.
        return (attributes.atk * factor.atk * (1.0f + attributes.crit * factor.crit) + attributes.def * factor.def
                + attributes.hp * factor.hp + attributes.sta * factor.sta) * 0.02f;
    }
    
    private int _curCharacterId = 0;
    public int CurCharacterId
    {
        get
        {
            return _curCharacterId;
        }
        set
        {
            _curCharacterId = value;
        }
    }

    public int CurBengYuZhiLiCharacter
    {
        get
        {
            // A non-zero training id wins; otherwise the fighting character is used.
            return IsTraining ? (_curCharacterId) : (Singleton<GameManager>.Instance.Mission.FightingCharacter);
        }
    }


    public bool IsTraining
    {
        get { return !(_curCharacterId == 0); }
    }


    public override void Init()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        gm.MainPlayer.OnPlayerAttributeChangedEvent += OnCharacterListReceived;
        gm.MainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChange;
        // OnCharacterListReceived has an empty body, so only the character and item subscriptions
        // affect state.
        gm.ItemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;
    }

    public override void Destroy()
    {
        // The singletons are null-checked because teardown may run after they are gone.
        UnityNetWork un = Singleton<UnityNetWork>.Instance;
        if (un != null)
        {
            Protocol protocol = un.Protocol;
            protocol.OnResPercentageListMessage -= OnResPercentageListMsg;
            protocol.OnResUpGradeResultMessage -= OnResUpGradeResultMsg;
        }

        GameManager gm = Singleton<GameManager>.Instance;
        if (gm != null)
        {
            gm.MainPlayer.OnPlayerAttributeChangedEvent -= OnCharacterListReceived;
            gm.MainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChange;
            gm.ItemMgr.OnItemInfoChangedEvent -= OnItemInfoChanged;
        }
        _attributes.Clear();
        _curBengYuId = 0;
        _relationItemList.Clear();
        _curCharacterId = 0;
    }

    public override void OnLogin(bool isInit)
    {
        // Only a first-time login resets; other logins keep the current state. The eligible list
        // and thresholds are kept here, and the system stays closed until the next percentage-list
        // message.
        if (!isInit)
        {
            return;
        }
        _isSystemOpen = false;

        _attributes.Clear();
        _curBengYuId = 0;
        _relationItemList.Clear();
        _curCharacterId = 0;
    }

    private void OnItemInfoChanged(ItemInfo info, int oldCount)
    {
        // Three filters run in turn: the system must be open, the item must be a material of the
        // current id, and its type must be StaticBloodUpgrade. Only then are all characters
        // rechecked.
        if (!_isSystemOpen)
        {
            return;
        }
        if (!_relationItemList.Contains(info.ItemId))
        {
            return;
        }

        ItemConfig config = Singleton<ConfigManager>.Instance.Item.GetConfigById(info.ItemId);
        ItemType itemType = (ItemType)config.ItemType;
        if (itemType == ItemType.StaticBloodUpgrade)
        {
            UpdateCanStaticBloodCharacterList();
        }
    }

    /// <summary>
    /// 更新可修炼列表
    /// </summary>
    private void UpdateCanStaticBloodCharacterList()
    {
        // Every character is checked even after one changes, so the list is fully in step; one
        // event covers the whole scan.
        bool isUpdate = false;
        List<Character> charList = Singleton<GameManager>.Instance.MainPlayer.CharacterList;
        for (int i = 0; i < charList.Count; i++)
        {
            if (CheckCharacterCanBengYu(charList[i])) { isUpdate = true; }
        }

        if (isUpdate && OnCanBengYuZhiLiChangedEvent != null)
        {
           OnCanBengYuZhiLiChangedEvent();
        }
    }


    public UpGradeResult OnLevelUpCommand(int charId)
    {
        GameManager gm = Singleton<GameManager>.Instance;
        Character character = gm.MainPlayer.GetCharacterById(charId);
        // The local check decides whether a request goes out at all. A Success here only means the
        // request was sent; the id changes later, in OnResUpGradeResultMsg.
        UpGradeResult result = CanUpgradeBengYu(character);
        if (result == UpGradeResult.Success)
        {
            ReqUpGradeMessage msg = new ReqUpGradeMessage();
            msg.HeroId = charId;
            Singleton<UnityNetWork>.Instance.SendMessage(msg);
        }
        return result;
    }

    private void OnCharacterListReceived(PlayerAttributeType type, int val)
    {
    }

    private void OnCharacterInfoChange(Character character, CharacterChangedType changeType)
    {
        if (!_isSystemOpen)
        {
            return;
        }

        // An unlock can make that character eligible and also changes the total stars.
        // ExceedGrowth changes only the stars, so eligibility is not rechecked for it.
        if (changeType == CharacterChangedType.Unlock)
        {
            UpdateCanBengYuCharacter(character);
            UpdateTotalStarCount();
        }

        if (changeType == CharacterChangedType.ExceedGrowth)
        {
            UpdateTotalStarCount();
        }
    }

    /// <summary>
    /// 通知玩家总星数变化
    /// </summary>
    private void UpdateTotalStarCount()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        MainPlayer player = gm.MainPlayer;

        if (InfoChangedEvent != null)
        {
            InfoChangedEvent(ChangeType.TotalStar, player.CurCharacter);
        }
    }

    private void UpdateCanBengYuCharacter(Character character)
    {
        bool isUpdate = CheckCharacterCanBengYu(character);
        if (isUpdate && OnCanBengYuZhiLiChangedEvent != null)
        {
            OnCanBengYuZhiLiChangedEvent();
        }
    }

    private bool CheckCharacterCanBengYu(Character character)
    {
        bool isUpdate = false;
        int charId = character.Info.CharId;
        UpGradeResult result = CanUpgradeBengYu(character);
        // The old and new states are compared so the list and the event change only on a real
        // transition, for example eligible before and short of materials now.
        bool oldValue = _canBengYuZhiLiCharacters.Contains(charId);
        bool newValue = result == UpGradeResult.Success;
        if (!oldValue && newValue)
        {
            isUpdate = true;
            _canBengYuZhiLiCharacters.Add(charId);
        }
        else if (oldValue && !newValue)
        {
            isUpdate = true;
            _canBengYuZhiLiCharacters.Remove(charId);
        }

        return isUpdate;
    }

    public UpGradeResult CanUpgradeBengYu(Character character)
    {
        // Checks run in a fixed order and the first failure is returned: closed system, locked
        // character, last id, missing config, short materials. The cost comes from the config of
        // the character's current id. For example, if it needs 5 of an item and the player holds
        // 3, the result is NotMaterial.
        if (!_isSystemOpen)
        {
            return UpGradeResult.NotOpen;
        }

        if (!character.IsUnlocked)
        {
            return UpGradeResult.CharacterLocked;
        }

        int bengYuId = character.BengYuId;
        HogyokuPowerConfigs configs = Singleton<ConfigManager>.Instance.HogyokuPowerConfig;
        if (configs.IsLast(bengYuId))
        {
            return UpGradeResult.MaxLevel;
        }

        HogyokuPowerConfig config = GetHogyokuPowerConfig(bengYuId);

        if (config == null)//当前动态不允许升级
        {
            return UpGradeResult.InvalidStaticBlood;
        }

        ItemNeed[] needItems = config.NeedItem;
        foreach (ItemNeed need in needItems)
        {
            if (ItemUtil.GetItemCount(need.id) < need.count)
            {
                return UpGradeResult.NotMaterial;
            }
        }
        return UpGradeResult.Success;
    }

    private HogyokuPowerConfig GetNextLevelBengYuConfig(int curBengYuId)
    {
        bool isMaxLevel = Singleton<ConfigManager>.Instance.HogyokuPowerConfig.IsLast(curBengYuId);
        // At the last id the next id stays the same; otherwise the star is raised by one. If no
        // config has that id, the code moves to star 0 of the next stage, taking the stage from
        // CurBengYuId. For example, 305 with no 306 moves to 400.
        int nextBengYuId = isMaxLevel ? curBengYuId : curBengYuId + 1;
        HogyokuPowerConfig config = FindBengYuConfig(nextBengYuId);
        if (config == null)
        {
            int nextStage = GetBengYuStage(CurBengYuId) + 1;
            int id = GetBengYuId(nextStage, 0);
            config = GetHogyokuPowerConfig(id);
        }
        return config;
    }

    public int CurStageMaxStar
    {
        get
        {
            // Walks upward from the current id until an id has no config, then returns the star of
            // the last id that exists. For example, with 302 current and 303 to 305 present but
            // 306 missing, the result is 5.
            int maxStar = 0;
            int tempNextId = CurBengYuId;
            while (true)
            {
                tempNextId += 1;
                HogyokuPowerConfig nextconfig = FindBengYuConfig(tempNextId);
                if (nextconfig == null)
                {
                    maxStar = GetSoulPressStar(tempNextId - 1);
                    break;
                }
            }
            return maxStar;
        }
    }

    public bool IsCurMaxStar
    {
        get
        {
            // True when the next star in the same numbering has no config, even if a later stage
            // exists.
            return FindBengYuConfig(CurBengYuId + 1) == null;
        }
    }

    public bool IsMaxLevel
    {
        get 
        {
            return Singleton<ConfigManager>.Instance.HogyokuPowerConfig.IsLast(CurBengYuId);
        }
    }

    public int CurStar
    {
        get { return GetSoulPressStar(CurBengYuId); }
    }

    public int CurStage
    {
        get { return GetBengYuStage(CurBengYuId); }
    }

    /// <summary>
    /// 阶
    /// </summary>
    public static int GetBengYuStage(int bengYuId)
    {
        // Integer division drops the star: 305 gives stage 3.
        return bengYuId / 100;
    }

    /// <summary>
    /// 星
    /// </summary>
    public static int GetSoulPressStar(int soulPressId)
    {
        // The remainder keeps only the star: 305 gives star 5.
        return soulPressId % 100;
    }

    public static int GetBengYuId(int stage, int id)
    {
        // The inverse of the two splits above: stage 4 and star 0 give 400.
        return stage * 100 + id;
    }

    public static HogyokuPowerConfig FindBengYuConfig(int id)
    {
        // Callers here compare this result with null to detect an id that has no config.
        return Singleton<ConfigManager>.Instance.HogyokuPowerConfig.FindConfigById(id);
    }

    public static HogyokuPowerConfig GetHogyokuPowerConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.HogyokuPowerConfig.GetConfigById(id);
    }


    public bool IsCanUpgradeBengYu(int characterId)
    {
        return CanBengYuZhiLiCharacters.Contains(characterId);
    }

    public bool IsOtherCharacterCanBengYu(int curCharacterId)
    {
        // With one entry, only a different id counts. With two or more, the list cannot hold
        // duplicates, so at least one entry differs from curCharacterId.
        if (_canBengYuZhiLiCharacters.Count == 0)
        {
            return false;
        }

        if (_canBengYuZhiLiCharacters.Count == 1)
        {
            return !_canBengYuZhiLiCharacters.Contains(curCharacterId);
        }

        return true;
    }

    public List<PercentageInfo> InitBengYuAddAttr()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        MainPlayer player = gm.MainPlayer;

        int totalStar = player.GetTotalStar();

        List<PercentageInfo> addAttr = new List<PercentageInfo>();
        if (percentInfos.Count == 0)
        {
            return addAttr;
        }

        // Returns the reached tier and the next one, or just the last tier once it is reached.
        // With StarNum 10, 20 and 30: a total of 15 returns tiers 0 and 1 at k = 1; a total of 5
        // also returns tiers 0 and 1, because k = 0 is skipped; a total of 35 returns only tier 2,
        // at k = 0.
        for (int k = 0; k < percentInfos.Count; k++)
        {
            if (totalStar < (percentInfos[k].StarNum) && totalStar != 0 && k != 0)
            {
                addAttr.Add(percentInfos[k - 1]);
                addAttr.Add(percentInfos[k]);
                return addAttr;
            }
            else if (totalStar == 0)
            {
                // A total of zero always shows the first two tiers, so this branch reads two
                // entries.
                addAttr.Add(percentInfos[0]);
                addAttr.Add(percentInfos[1]);
                return addAttr;
            }
            else if (totalStar >= percentInfos[percentInfos.Count - 1].StarNum)
            {
                addAttr.Add(percentInfos[percentInfos.Count - 1]);
                return addAttr;
            }
        }
        return addAttr;
    }

    public bool IsSystemUnlock
    {
        get { return _isSystemOpen; }
    }

    public CharacterAttributesMin GetBengYuZhiLiAttr(int id)
    {
        CharacterAttributesMin info = new CharacterAttributesMin();
        if (!_isSystemOpen || percentInfos.Count == 0)
        {
            return info;
        }

        HogyokuPowerConfig config = BengYuZhiLiMgr.GetHogyokuPowerConfig(id);
        GameManager gm = Singleton<GameManager>.Instance;
        MainPlayer player = gm.MainPlayer;
        int totalStar = player.GetTotalStar();
        // If no threshold is reached, the first entry's percent still applies; otherwise the last
        // threshold reached wins.
        int percent = percentInfos[0].Percent;

        for (int k = 0; k < percentInfos.Count; k++)
        {
            if (totalStar < percentInfos[k].StarNum)
            {
                break;
            }
            percent = percentInfos[k].Percent;
        }
        // The percent is read in hundredths of a percent: 1500 gives a factor of 1.15, so an atk
        // of 200 becomes 230.
        float factor = 1 + percent / 10000.0f;
        info.atk = config.Attributes.atk * factor;
        info.def = config.Attributes.def * factor;
        info.crit = config.Attributes.crit * factor;
        info.hp = config.Attributes.hp * factor;
        info.mp = config.Attributes.mp * factor;
        info.sta = config.Attributes.sta * factor;
        return info;
    }

    private void OnResPercentageListMsg(Message message)
    {
        if (Global.LOG)
        {
            Debug.Log("收到OnResPercentageListMsg");
        }
        ResPercentageListMessage mess = message as ResPercentageListMessage;
        // The system opens on receipt of this message, whatever the list holds. Eligibility is
        // rescanned before the star and setting notices go out, so listeners see an up-to-date
        // list.
        percentInfos = mess.GetTotalPercentageInfo();
        //默认解锁系统
        GameManager gm = Singleton<GameManager>.Instance;
        _isSystemOpen = true;
        gm.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.BengYuZhiLi, true);
        UpdateCanStaticBloodCharacterList();
        UpdateTotalStarCount();
        if (InfoChangedEvent != null)
        {
            InfoChangedEvent(ChangeType.Setting, Singleton<GameManager>.Instance.MainPlayer.CurCharacter);
        }
    }
    
    /// <summary>
    /// The material item ids of the current id's config. The CurBengYuId setter fills this list and
    /// OnItemInfoChanged uses it as a filter.
    /// </summary>
    private List<int> _relationItemList = new List<int>();

    private void OnResUpGradeResultMsg(Message message)
    {
        Debug.LogWarning("收到OnResUpGradeResultMsg");
        ResUpGradeResultMessage mess = message as ResUpGradeResultMessage;

        // Any non-zero result leaves all state untouched.
        if (mess.Result != 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("升级失败");
            }
            return;
        }

        int charId = mess.ChracterId;
        int bengYuId = mess.HogykuPowerId;
        // The old id must be read before SetBengYuId writes the new one, or every stage comparison
        // would see equal stages.
        int oldBengYuId = Singleton<GameManager>.Instance.MainPlayer.GetCharacterById(charId).BengYuId;
        ChangeType changeType = ChangeType.Upgrade;
        // A first training, from id 0, always counts as Upgrade. Otherwise a stage change counts
        // as Breach, for example 305 to 400.
        if (oldBengYuId != 0)//不是第一次修炼
        {
            int oldStage = BengYuZhiLiMgr.GetBengYuStage(oldBengYuId);
            int newStage = BengYuZhiLiMgr.GetBengYuStage(bengYuId);
            if (oldStage != newStage)
            {
                changeType = ChangeType.Breach;
            }
        }
        // The field is written directly, so the setter's material-list rebuild does not run on
        // this path.
        _curBengYuId = mess.HogykuPowerId;
        SetBengYuId(charId, bengYuId);
        if (InfoChangedEvent != null)
        {
            InfoChangedEvent(changeType, charId);
        }
        // Attributes refresh last, after listeners have received the upgrade or breach notice.
        UpdateEffect();
    }

    private void SetBengYuId(int characterId, int hogykuPowerId)
    {
        if (Global.DEBUG)
        {
            Debug.Log(string.Format("characterId:{0},staticBloodId:{1}", characterId, hogykuPowerId));
        }
        MainPlayer mainPlayer = Singleton<GameManager>.Instance.MainPlayer;
        // The character is fetched again after the write, so the eligibility check sees the new id
        // and its next cost.
        mainPlayer.SetCharacterBengYu(characterId, hogykuPowerId);
        Character character = mainPlayer.GetCharacterById(characterId);
        UpdateCanBengYuCharacter(character);
    }
}
