/*
 * Tracks the player's pet from server messages and decides what the pet UI may do. Init subscribes
 * to the protocol, item and player-attribute events, and Destroy removes the same subscriptions.
 * The bonus-info message fills the caps, the food item ids and the per-level table. The pet-info
 * message updates level, experience and daily satiety, recomputes CanFeed and raises the update
 * events. The skill message fills or updates the skill and skill-box lists. Feed and skill
 * requests are first checked against this cached state, and the system must be opened by player
 * level before either is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宠物系统管理器
/// </summary>
public class PetMgr : GameSystem
{
    /// <summary>
    /// All eight events are raised only when they have subscribers; the handlers below each check
    /// for null before invoking.
    /// </summary>
    public event Callback OnUpdatePetDataInfoEvent;
    public event Callback OnUpdatePetSkillBoxInfoEvent;
    public event Callback OnInitEvent;
    public event Callback OnCanFeedPetEvent;
    public event Callback OnUpDatePetDesEvent;
    public event Callback<int, int> OnFoodItemChageEvent;
    public event Callback OnPigChageEvent;
    public event Callback OnPigFeedFaildEvent;

    //protocol信息
    private int petId = -1;
    /// <summary>
    /// Null until the first bonus-info message arrives, so feeding checks that need the caps return
    /// early or report no limit until then.
    /// </summary>
    private BoniAllInfo boniAllInfo;
    private PetDataInfo petDataInfo;
    private List<PetLocalSkillInfo> petSkillInfoList = new List<PetLocalSkillInfo>();
    private List<SkilBoxInfo> skiiBoxInfoList = new List<SkilBoxInfo>();
    private List<PetBoniInfo> petBoniInfoList = new List<PetBoniInfo>();
    /// <summary>
    /// Holds the free and the paid food item ids; OnItemInfoChanged ignores inventory changes to
    /// any other item.
    /// </summary>
    private List<int> _relationItemList = new List<int>();
    private bool _isSystemOpen = false;
    private bool _canFeed = false;
    private bool _isFistPoke = false;
    private bool _isUpDate = false;
    /// <summary>
    /// The spawned preview actor and its texture id; -1 means no preview is shown.
    /// </summary>
    Transform pigPrew = null;
    int petTextureId = -1;
    public int PetId
    {
        get
        {
            // Reports -1 while the system is closed, even when a level has already been stored in
            // petId.
            return _isSystemOpen ? petId : -1;
        }
        set { petId = value; }
    }

    public List<int> RelationItemList
    {
        get { return _relationItemList; }
        set
        {
            _relationItemList = value;

        }
    }

    public bool IsUpDate
    {
        get { return _isUpDate; }
        set { _isUpDate = value; }
    }
    public bool IsFistPoke
    {
        get { return _isFistPoke; }
        set { _isFistPoke = value; }
    }


    #region 协议相关

    public PetDataInfo PlayerPetDataInfo
    {
        get { return petDataInfo; }
    }

    public List<PetLocalSkillInfo> PetSkillInfoList
    {
        get { return petSkillInfoList; }
    }

    public BoniAllInfo BoniAll
    {
        get { return boniAllInfo; }
        set { boniAllInfo = value; }
    }

    public List<SkilBoxInfo> SkiiBoxInfoList
    {
        get { return skiiBoxInfoList; }
    }

    #endregion

    #region 初始化和重置

    /// <summary>
    /// Protocol handlers are attached unconditionally. The item and player subscriptions are made
    /// only when GameManager.Instance is non-null.
    /// </summary>
    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResFeedPetResultMessage += OnResFeedPetResultMsg;
        protocol.OnResPetBoniAllInfoMessage += OnResPetBoniAllInfoMsg;
        protocol.OnResPetInfoMessage += OnResPetInfoMsg;
        protocol.OnResPetSkillAndSkillBoxInfoMessage += OnResPetSkillAndSkillBoxInfoMsg;
        protocol.OnResPetBrokenMessage += OnResPetBrokenMsg;

        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.ItemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
        }

    }

    public override void OnLogin(bool isInit)
    {
        // The reset runs only on the initializing login; other logins keep the cached pet state.
        if (!isInit)
            return;
        _isSystemOpen = false;
        petId = -1;
        _canFeed = false;
        _isUpDate = false;
        _isFistPoke = false;
        ClearList();
    }

    /// <summary>
    /// Unsubscribes exactly the handlers that Init attached, then drops the cached data and the
    /// preview reference.
    /// </summary>
    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            Protocol protocol = network.Protocol;
            protocol.OnResFeedPetResultMessage -= OnResFeedPetResultMsg;
            protocol.OnResPetBoniAllInfoMessage -= OnResPetBoniAllInfoMsg;
            protocol.OnResPetInfoMessage -= OnResPetInfoMsg;
            protocol.OnResPetSkillAndSkillBoxInfoMessage -= OnResPetSkillAndSkillBoxInfoMsg;
            protocol.OnResPetBrokenMessage -= OnResPetBrokenMsg;
        }

        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.ItemMgr.OnItemInfoChangedEvent -= OnItemInfoChanged;
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        }
        ClearList();
    }

    /// <summary>
    /// Clears the preview reference and texture id without despawning the actor; RemovePreviewPig
    /// is the path that despawns.
    /// </summary>
    void ClearList()
    {
        petSkillInfoList.Clear();
        skiiBoxInfoList.Clear();
        petBoniInfoList.Clear();
        _relationItemList.Clear();
        boniAllInfo = null;
        petDataInfo = null;

        pigPrew = null;
        petTextureId = -1;
    }

    public override void OnStart(bool isInit)
    {
        if (!isInit)
            return;
        // Checked again on each Level change through OnPlayerAttributeChanged until the system
        // opens.
        UpdateSystemOpen();
    }
    /// <summary>
    /// 系统开启
    /// </summary>
    void UpdateSystemOpen()
    {
        if (IsMeetOpenLevel())
            UpdateUnlockState();
    }
    /// <summary>
    /// 系统解锁
    /// </summary>
    void UpdateUnlockState()
    {
        // Sets the open flag before recomputing CanFeed, because FeedPet returns NotOpen while the
        // flag is false.
        this._isSystemOpen = true;
        SystemUnlockMgr mgr = GameManager.Instance.SystemUnLockMgr;
        mgr.UpdateSystemUnlockState(SystemType.Pet, true);
        UpDateCanFeedPig();
    }

    bool IsMeetOpenLevel()
    {
        PetBoniSetting config = ConfigManager.Instance.PetBoniSetting.GetConfigById(1);

        int needLevel = config.Level;
        GameManager gameManager = GameManager.Instance;
        int playerLevel = gameManager.MainPlayer.PlayerInfo.PlayerLevel;
        // Opens when the player level is at least the configured level; for example, level 20
        // against a requirement of 20 opens the system.
        return playerLevel < needLevel ? false : true;
    }

    private void OnResFeedPetResultMsg(Message message)
    {
        ResFeedPetResultMessage rs = message as ResFeedPetResultMessage;
        // Any positive FeedResult is treated as a failure; zero or a negative value raises
        // nothing.
        if (rs.FeedResult > 0)
        {
            if (OnPigFeedFaildEvent != null)
                OnPigFeedFaildEvent();
        }

    }

    /// <summary>
    /// 协议消息
    /// </summary>
    /// <param name="message"></param>
    private void OnResPetBoniAllInfoMsg(Message message)
    {
        ResPetBoniAllInfoMessage rs = message as ResPetBoniAllInfoMessage;
        if (Global.LOG)
            Debug.Log("收到ResPetBoniAllInfoMessage消息");
        // The level table is rebuilt in full from each message.
        petBoniInfoList.Clear();
        boniAllInfo = new BoniAllInfo(rs.PetMaxLevel, rs.PetFreeFood, rs.PetFreeDailySatiety, rs.PetPayDailySatiety, rs.PetSumDailySatiety, rs.PetSatietyExchangeExperience, rs.PetPayFood);
        _relationItemList.Clear();
        if (_relationItemList.Count == 0)
        {
            // Registers both food item ids so inventory changes to them refresh CanFeed.
            _relationItemList.Add(rs.PetFreeFood.ItemId);
            _relationItemList.Add(rs.PetPayFood.ItemId);
        }

        List<global::PetBoniInfo> list = rs.GetPetInfo();
        for (int i = 0; i < list.Count; i++)
        {
            List<PetUpgradeEffect> petUpgradeEffect = list[i].GetUpgradeEffect();
            petBoniInfoList.Add(new PetBoniInfo(list[i].PetId, list[i].PetTexture, list[i].PetNeedExprience, petUpgradeEffect));
        }
    }

    private void OnResPetInfoMsg(Message message)
    {
        ResPetInfoMessage rs = message as ResPetInfoMessage;
        if (Global.LOG)
            Debug.Log("收到ResPetInfoMessage消息");

        // The object is created once and then updated in place, so references held elsewhere stay
        // current.
        if (petDataInfo == null)
        {
            petDataInfo = new PetDataInfo(rs.PetData.PetLevel, rs.PetData.PetExp, rs.PetData.DailyAllSatiety, rs.PetData.FreeDailySatiety, rs.PetData.PayDailySatiety, rs.PetData.PetOldLevel);
        }
        else
        {
            petDataInfo.UpdatePetDataInfo(rs.PetData.PetLevel, rs.PetData.PetExp, rs.PetData.DailyAllSatiety, rs.PetData.FreeDailySatiety, rs.PetData.PayDailySatiety, rs.PetData.PetOldLevel);
        }
        // Recomputed here because the daily satiety values that FeedPet checks have just changed.
        UpDateCanFeedPig();
        int upPetId = rs.PetData.PetLevel;
        // The level is compared with the previous PetId before it is overwritten. For example,
        // going from 2 to 3 sets the upgrade flag. The first message does not set it because PetId
        // is still -1, and neither does a closed system, because the getter returns -1.
        if (upPetId > PetId && PetId >= 1)
        {
            _isUpDate = true;
        }
        PetId = rs.PetData.PetLevel;
        if (OnUpdatePetDataInfoEvent != null)
            OnUpdatePetDataInfoEvent();
        if (OnUpDatePetDesEvent != null)
            OnUpDatePetDesEvent();
    }

    private void OnResPetBrokenMsg(Message message)
    {
        _isFistPoke = true;
    }

    private void OnResPetSkillAndSkillBoxInfoMsg(Message message)
    {
        ResPetSkillAndSkillBoxInfoMessage rs = message as ResPetSkillAndSkillBoxInfoMessage;
        if (Global.LOG)
            Debug.Log("收到ResPetSkillAndSkillBoxInfoMessage消息");

        List<PetSkillInfo> skillList = rs.GetSkillInfo();
        List<SkiiBoxInfo> skillBoxList = rs.GetSkillBox();
        // Once the list holds entries, incoming skills update the existing objects by position
        // rather than being matched by skill id.
        if (petSkillInfoList.Count != 0)
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                petSkillInfoList[i].UpDatePetSkillInfo(skillList[i].SkillId, skillList[i].State, skillList[i].ActivateLevel, skillList[i].UpdateLevel, skillList[i].SkillLevel);
            }
        }
        else
        {
            petSkillInfoList.Clear();
            for (int i = 0; i < skillList.Count; i++)
            {
                petSkillInfoList.Add(new PetLocalSkillInfo(skillList[i].SkillId, skillList[i].State, skillList[i].ActivateLevel, skillList[i].UpdateLevel, skillList[i].SkillLevel));
            }
        }

        // Skill boxes follow the same rule: the first message creates the objects, and later
        // messages update them by index.
        if (skiiBoxInfoList.Count != 0)
        {
            for (int i = 0; i < skillBoxList.Count; i++)
            {
                skiiBoxInfoList[i].UpDateSkiiBox(skillBoxList[i].BoxId, skillBoxList[i].IsActive, skillBoxList[i].IsEquipment, skillBoxList[i].SkillId, skillBoxList[i].NeedLevel, skillBoxList[i].SkillLevel);
            }
        }
        else
        {
            skiiBoxInfoList.Clear();

            for (int i = 0; i < skillBoxList.Count; i++)
            {
                skiiBoxInfoList.Add(new SkilBoxInfo(skillBoxList[i].BoxId, skillBoxList[i].IsActive, skillBoxList[i].IsEquipment, skillBoxList[i].SkillId, skillBoxList[i].NeedLevel, skillBoxList[i].SkillLevel));
            }
        }
        // OnInitEvent fires on every skill message, not only the first.
        if (OnInitEvent != null)
            OnInitEvent();
        if (OnUpdatePetSkillBoxInfoEvent != null)
            OnUpdatePetSkillBoxInfoEvent();
    }

    #endregion

    #region 技能相关

    public UseSkillReult UseSkill(int state, int skillID, int skillLevl)
    {
        if (!_isSystemOpen)
            return UseSkillReult.NotOpen;
        // Only state 1 is limited by free equipped slots; other states are sent without that
        // check.
        if (state == 1 && !IsCanUse())
            return UseSkillReult.MaxCount;
        ReqUesSkill(state, skillID, skillLevl);
        return UseSkillReult.Success;
    }

    public void ReqUesSkill(int state, int skillID, int skillLevl)
    {
        ReqUesSkillMessage msg = new ReqUesSkillMessage();
        msg.UseState = state;
        msg.SkillLevel = skillLevl;
        msg.SkillId = skillID;
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Counts active boxes and equipped boxes. Use is allowed only while fewer are equipped than
    /// active; for example, 3 active and 2 equipped returns true.
    /// </summary>
    public bool IsCanUse()
    {
        int affirmNum = 0;
        int useNum = 0;
        for (int i = 0; i < SkiiBoxInfoList.Count; i++)
        {
            if (SkiiBoxInfoList[i].IsActive == 1)
            {
                affirmNum++;
            }
            if (SkiiBoxInfoList[i].IsEquipment == 1)
            {
                useNum++;
            }
        }
        if (useNum >= affirmNum)
            return false;
        return true;
    }

    #endregion

    #region 宠物喂食相关

    /// <summary>
    /// Checks run in a fixed order: system open, pet at max level, today's total cap, the free or
    /// paid cap, the ten-feed overflow, and finally food stock. The first match decides the result.
    /// </summary>
    public FeedPetReult FeedPet(FeedPetNum num, FeedType type)
    {
        if (!_isSystemOpen)
            return FeedPetReult.NotOpen;
        if (IsPetMaxLvel())
            return FeedPetReult.PetLevelMax;
        // This check is skipped while either data object is null, and the later checks then also
        // report no limit.
        if (petDataInfo != null && boniAllInfo != null && petDataInfo.DailyAllSatiety >= boniAllInfo.PetSumDailySatiety)
            return FeedPetReult.TodayMax;
        if (IsMax(num, type))
        {
            if (type == FeedType.Free)
                return FeedPetReult.FreeMax;
            else
                return FeedPetReult.PayMax;
        }
        else
        {
            if (num == FeedPetNum.Ten && type == FeedType.Pay && IsPetOverMax())
                return FeedPetReult.PetOverMax;
            // ItemEnough returns true when the held food count is below what the feed needs, and
            // that case maps to a not-enough result for the chosen type and amount.
            if (ItemEnough(num, type))
            {
                if (type == FeedType.Free)
                {
                    if (num == FeedPetNum.Once)
                        return FeedPetReult.FreeItemNotEnough;
                    else if (num == FeedPetNum.All)
                        return FeedPetReult.FreeItemNotEnough;
                }
                else if (type == FeedType.Pay)
                {
                    if (num == FeedPetNum.Once)
                        return FeedPetReult.PayItemOnceNotEnough;
                    else if (num == FeedPetNum.Ten)
                        return FeedPetReult.PayItemTenNotEnough;
                }
            }
            return FeedPetReult.Success;
        }

    }
    public bool IsPetOverMax()
    {
        if (petDataInfo == null || boniAllInfo == null)
            return false;
        // Projects ten paid feeds against both the paid cap and the total daily cap. For example,
        // paid satiety of 40 with a food count of 5 gives 40 + 50 = 90, which is over a cap of 80,
        // so it returns true.
        if (petDataInfo.PayDailySatiety + GetPetBoniSettingConfig().PayFood[0].count * 10 > boniAllInfo.PetPayDailySatiety ||
             petDataInfo.DailyAllSatiety + GetPetBoniSettingConfig().PayFood[0].count * 10 > boniAllInfo.PetSumDailySatiety)
            return true;
        return false;
    }

    public void ReqFeedPet(FeedPetNum num, FeedType type)
    {
        ReqFeedPetMessage msg = new ReqFeedPetMessage();
        if (type == FeedType.Free)
            msg.FeedType = 0;
        else if (type == FeedType.Pay)
            msg.FeedType = 1;
        // All is sent as -1 feed times; the server decides the amount.
        if (num == FeedPetNum.Once)
            msg.FeedTimes = 1;
        else if (num == FeedPetNum.Ten)
            msg.FeedTimes = 10;
        else if (num == FeedPetNum.All)
            msg.FeedTimes = -1;

        Singleton<UnityNetWork>.Instance.SendMessage(msg);
    }

    public bool IsPetMaxLvel()
    {
        if (PlayerPetDataInfo == null || BoniAll == null)
            return false;
        // Only an exact match with PetMaxLevel counts as max.
        if (PlayerPetDataInfo.PetLevel == BoniAll.PetMaxLevel)
            return true;
        return false;
    }

    /// <summary>
    /// Once and All both need at least 1 item, and Ten paid needs at least 10. Returns false while
    /// bonus info is missing or for any combination not listed.
    /// </summary>
    public bool ItemEnough(FeedPetNum num, FeedType type)
    {
        if (boniAllInfo == null)
            return false;
        if (type == FeedType.Free)
        {
            if (num == FeedPetNum.Once)
            {
                if (ItemUtil.GetItemCount(boniAllInfo.PetFreeFood.ItemId) < 1)
                    return true;
            }
            else if (num == FeedPetNum.All)
            {
                if (ItemUtil.GetItemCount(boniAllInfo.PetFreeFood.ItemId) < 1)
                    return true;
            }
        }
        else if (type == FeedType.Pay)
        {
            if (num == FeedPetNum.Once)
            {
                if (ItemUtil.GetItemCount(boniAllInfo.PetPayFood.ItemId) < 1)
                    return true;
            }
            else if (num == FeedPetNum.Ten)
            {
                if (ItemUtil.GetItemCount(boniAllInfo.PetPayFood.ItemId) < 10)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Free Once projects one more feed against the free cap, and Free All checks whether the cap
    /// is already reached. Paid Once projects one feed against the paid cap. Paid Ten returns false
    /// here because FeedPet checks it with IsPetOverMax instead.
    /// </summary>
    public bool IsMax(FeedPetNum num, FeedType type)
    {
        if (petDataInfo == null || boniAllInfo == null)
            return false;
        if (type == FeedType.Free)
        {
            if (num == FeedPetNum.Once)
            {
                if (petDataInfo.FreeDailySatiety + GetPetBoniSettingConfig().FreeFood[0].count > boniAllInfo.PetFreeDailySatiety)
                    return true;
            }
            else if (num == FeedPetNum.All)
            {
                if (petDataInfo.FreeDailySatiety >= boniAllInfo.PetFreeDailySatiety)
                    return true;
            }
        }
        else if (type == FeedType.Pay)
        {
            if (num == FeedPetNum.Once)
            {
                if (petDataInfo.PayDailySatiety + GetPetBoniSettingConfig().PayFood[0].count > boniAllInfo.PetPayDailySatiety)
                {
                    return true;
                }

            }
        }
        return false;
    }
    /// <summary>
    /// A linear search by pet id in the level table; returns null if nothing matches or the table
    /// is empty.
    /// </summary>
    public PetBoniInfo GetknifeConfig(int id)
    {
        if (petBoniInfoList.Count != 0)
        {
            for (int i = 0; i < petBoniInfoList.Count; i++)
            {
                if (petBoniInfoList[i].PetId == id)
                {
                    return petBoniInfoList[i];
                }
            }
        }
        return null;
    }

    public bool IsMaxSkillLevel(int skillLevel)
    {
        if (skillLevel >= GetPetBoniSettingConfig().SkillMaxLevel)
            return true;
        return false;
    }

    public static PetBoniSetting GetPetBoniSettingConfig()
    {
        // All pet settings are read from config entry 1.
        return ConfigManager.Instance.PetBoniSetting.GetConfigById(1);
    }

    #endregion

    #region 可以喂食相关

    public bool CanFeed
    {
        get
        {
            return _canFeed;
        }
        // The setter is private and raises OnCanFeedPetEvent only when the value actually changes.
        private set
        {
            if (_canFeed == value)
                return;

            _canFeed = value;

            if (OnCanFeedPetEvent != null)
                OnCanFeedPetEvent();
        }
    }

    private void OnItemInfoChanged(ItemInfo itemInfo, int count)
    {
        if (!_relationItemList.Contains(itemInfo.ItemId))
            return;
        UpDateCanFeedPig();
        if (OnFoodItemChageEvent != null)
            OnFoodItemChageEvent(itemInfo.ItemId, count);
    }

    public void UpDateCanFeedPig()
    {
        // Free food is tried first. Paid food is checked only when free feeding fails, so CanFeed
        // is true if either single feed would succeed.
        CanFeed = (FeedPet(FeedPetNum.Once, FeedType.Free) == FeedPetReult.Success);
        if (!CanFeed)
            CanFeed = (FeedPet(FeedPetNum.Once, FeedType.Pay) == FeedPetReult.Success);
    }
    #endregion

    void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        // Once the system is open, attribute changes are ignored, so the unlock runs only once.
        if (_isSystemOpen)
            return;
        // 玩家升级时，重检查系统开启状态
        if (type == PlayerAttributeType.Level)
        {
            UpdateSystemOpen();
        }
    }

    #region 显示预览猪猪
    /// <summary>
    /// 显示预览用的猪猪，显示的地点由预览功能层提供
    /// </summary>
    public void SpawanPreviewPig(int petId, Vector3 pos)
    {
        // Reuses the current preview when the texture is unchanged. An unknown pet gives id -1,
        // and then nothing is spawned.
        int id = GetPigTexId(petId);
        if (petId == -1 || id == -1 || (id == petTextureId && petTextureId != -1))
        {
            return;
        }

        // Any existing preview is despawned before the new one is spawned, so at most one preview
        // exists.
        RemovePreviewPig();

        ActorResourceManager arm = ActorResourceManager.Instance;
        // The id is recorded before spawning so that the same texture requested again returns
        // early.
        petTextureId = id;
        ActorSpecialConfig.Config cfg = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.pig, petTextureId);
        pigPrew = arm.Spawn(cfg.actorPrefab, pos, true);
        // The spawned prefab is expected to carry an ActorFollow component, which is switched to
        // preview mode and the Pig follow type.
        ActorFollow actorFollow = pigPrew.GetComponent<ActorFollow>();
        actorFollow.IsPreview = true;
        actorFollow.type = ActorFollowType.Pig;
        actorFollow.ResetSpriteRender();

        if (OnPigChageEvent != null)
            OnPigChageEvent();
    }
    /// <summary>
    /// 移除预览猪猪
    /// </summary>
    public void RemovePreviewPig()
    {
        if (pigPrew == null)
        {
            return;
        }

        // Resetting the id lets the next SpawanPreviewPig call spawn again, even for the same
        // texture.
        petTextureId = -1;

        ActorResourceManager arm = ActorResourceManager.Instance;
        arm.DespawnEx(pigPrew);
        pigPrew = null;
    }

    public int GetPigTexId(int petId)
    {
        // Looks up the texture by pet id in the level table and returns -1 when the table is empty
        // or has no match.
        if (petBoniInfoList.Count == 0)
            return -1;
        for (int i = 0; i < petBoniInfoList.Count; i++)
        {
            if (petBoniInfoList[i].PetId == petId)
            {
                return petBoniInfoList[i].PetTexture;
            }
        }
        return -1;
    }
    #endregion

    #region Protocol相关的数据

    /// <summary>
    /// A mutable snapshot of the pet's level, experience and daily satiety. Every field is set
    /// through UpdatePetDataInfo, both at construction and on later messages.
    /// </summary>
    public class PetDataInfo
    {
        public PetDataInfo(int petLevel, int petExp, int dailyAllSatiety, int freeDailySatiety, int payDailySatiety, int petOldLevel)
        {
            UpdatePetDataInfo(petLevel, petExp, dailyAllSatiety, freeDailySatiety, payDailySatiety, petOldLevel);
        }
        private int _petLevel;
        public int PetLevel
        {
            get { return _petLevel; }
            set { _petLevel = value; }
        }
        private int _petOldLevel;
        public int PetOldLevel
        {
            get { return _petOldLevel; }
            set { _petOldLevel = value; }
        }
        private int _petExp;
        public int PetExp
        {
            get { return _petExp; }
            set { _petExp = value; }
        }
        private int _dailyAllSatiety;
        public int DailyAllSatiety
        {
            get { return _dailyAllSatiety; }
            set { _dailyAllSatiety = value; }
        }
        private int _freeDailySatiety;
        public int FreeDailySatiety
        {
            get { return _freeDailySatiety; }
            set { _freeDailySatiety = value; }
        }
        private int _payDailySatiety;
        public int PayDailySatiety
        {
            get { return _payDailySatiety; }
            set { _payDailySatiety = value; }
        }

        public void UpdatePetDataInfo(int petLevel, int petExp, int dailyAllSatiety, int freeDailySatiety, int payDailySatiety, int petOldLevel)
        {
            _petLevel = petLevel;
            _petExp = petExp;
            _dailyAllSatiety = dailyAllSatiety;
            _freeDailySatiety = freeDailySatiety;
            _payDailySatiety = payDailySatiety;
            _petOldLevel = petOldLevel;
        }
    }

    /// <summary>
    /// The server-sent caps and food items used by the feeding checks. All values are fixed at
    /// construction from one bonus-info message.
    /// </summary>
    public class BoniAllInfo
    {
        public BoniAllInfo(int petMaxLevel, ItemInfo petFreeFood, int petFreeDailySatiety, int petPayDailySatiety, int petSumDailySatiety, int petSatietyExchangeExperience, ItemInfo petPayFood)
        {
            _petMaxLevel = petMaxLevel;
            _petFreeFood = petFreeFood;
            _petFreeDailySatiety = petFreeDailySatiety;
            _petPayDailySatiety = petPayDailySatiety;
            _petSumDailySatiety = petSumDailySatiety;
            _petSatietyExchangeExperience = petSatietyExchangeExperience;
            _petPayFood = petPayFood;
        }
        private int _petMaxLevel;
        public int PetMaxLevel
        {
            get { return _petMaxLevel; }
            set { _petMaxLevel = value; }
        }
        private ItemInfo _petFreeFood;
        public ItemInfo PetFreeFood
        {
            get { return _petFreeFood; }
            set { _petFreeFood = value; }
        }

        private int _petFreeDailySatiety;
        public int PetFreeDailySatiety
        {
            get { return _petFreeDailySatiety; }
            set { _petFreeDailySatiety = value; }
        }
        private int _petPayDailySatiety;
        public int PetPayDailySatiety
        {
            get { return _petPayDailySatiety; }
            set { _petPayDailySatiety = value; }
        }
        private int _petSumDailySatiety;
        public int PetSumDailySatiety
        {
            get { return _petSumDailySatiety; }
            set { _petSumDailySatiety = value; }
        }
        private int _petSatietyExchangeExperience;
        public int PetSatietyExchangeExperience
        {
            get { return _petSatietyExchangeExperience; }
            set { _petSatietyExchangeExperience = value; }
        }
        private ItemInfo _petPayFood;
        public ItemInfo PetPayFood
        {
            get { return _petPayFood; }
            set { _petPayFood = value; }
        }
    }
    /// <summary>
    /// 宠物等级信息
    /// </summary>
    public class PetBoniInfo
    {
        /// <summary>
        /// Stores the given effect list reference, so the object shares that list with the caller.
        /// </summary>
        public PetBoniInfo(int petId, int petTexture, int petNeedExprience, List<PetUpgradeEffect> upgradeEffect)
        {
            _petId = petId;
            _petTexture = petTexture;
            _petNeedExprience = petNeedExprience;
            _upgradeEffect = upgradeEffect;
        }
        private int _petId;
        public int PetId
        {
            get { return _petId; }
            set { _petId = value; }
        }
        private int _petTexture;
        public int PetTexture
        {
            get { return _petTexture; }
            set { _petTexture = value; }
        }
        private int _petNeedExprience;
        public int PetNeedExprience
        {
            get { return _petNeedExprience; }
            set { _petNeedExprience = value; }
        }
        private List<PetUpgradeEffect> _upgradeEffect;
        public List<PetUpgradeEffect> UpgradeEffect
        {
            get { return _upgradeEffect; }
            set { _upgradeEffect = value; }
        }

    }
    #endregion
}
