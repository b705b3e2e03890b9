/*
 * Keeps one character's combat attributes and fight ability up to date as game systems change.
 * Unlocking subscribes the character to the main player and to many GameManager managers. Each
 * handler ORs a bit into CurAttributeChangeType, refreshes its own source bucket, and re-sums
 * through UpdateFinalAttributes into UpdateFightAbility. The first bit set after None snapshots
 * the final attributes and fight ability. UpdateFinalAttributesDelta later measures against that
 * snapshot, may raise OnAttributeChangedEvent, and resets to None. Destroy detaches the handlers
 * that Init attached.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// 角色
/// </summary>
public class Character:IDestroy
{
    /// <summary>
    /// Raised only by UpdateFinalAttributesDelta, with this character and the accumulated
    /// AttributeChangeType bit mask, and only when fight ability or mp went up.
    /// </summary>
    public event Callback<Character, int> OnAttributeChangedEvent;

    public enum CharacterQualityType
    {
        Copper,
        Silver,
        Gold,
    }

    /// <summary>
    /// Each value is a distinct power of two, so several changes can be ORed into the one int held
    /// by CurAttributeChangeType before a delta is reported.
    /// </summary>
    public enum AttributeChangeType
    {
        None = 0x000,
        Unlock = 0x001,
        LevelUp = 0x002,
        StageUp = 0x004,
        EquipLevelUp = 0x008,
        EquipStageUp = 0x010,
        EquipBreach = 0x020,
        FriendShipCharUnlock = 0x040,
        FriendShipCharStageUp = 0x080,
        Buff = 0x100,
        GlobalBuff = 0x200,
        PassiveSkill = 0x400,
        Skill = 0x800,
        CharacterGrowthLevel = 0x1000,
        EquipGrowthLevel = 0x2000,
        SoulPress = 0x4000,
        SoulSkeleton = 0x8000,
        StaticBlood = 0x10000,
        Knife = 0x20000,
        BengYu = 0x40000,
        Title = 0x80000

    }

    private CharacterInfos _info;//角色信息
  
    /// <summary>
    /// 装备列表
    /// </summary>
    private List<Equipment> _equipmentList = new List<Equipment>();

    /// <summary>
    /// Kept by reference and summed on every recalculation; friendships are rebuilt from config,
    /// while buffs and passive skills change through manager events.
    /// </summary>
    private List<FriendShip> _friendshipList = new List<FriendShip>();
    private List<BuffInfo> _buffList = new List<BuffInfo>();
    private List<PassiveSkillInfo> _passiveSkillList = new List<PassiveSkillInfo>();
    private List<Skill> _skillList = new List<Skill>();

    /// <summary>
    /// Per-source attribute buckets, each refilled by its own Update method and summed in
    /// UpdateFinalAttributes.
    /// </summary>
    private CharacterAttributesMin _baseAttributes = new CharacterAttributesMin();
    private CharacterAttributesMin _soulPressAttributes = new CharacterAttributesMin();
    private CharacterAttributesMin _knifeAttributes = new CharacterAttributesMin();
    private CharacterAttributesMin _soulSkeletonAttributes = new CharacterAttributesMin();
    private CharacterAttributesMin _bengYuZhiLiAttributes = new CharacterAttributesMin();
    private CharacterAttributesMin _titleAttributes = new CharacterAttributesMin();
    /// <summary>
    /// Scratch holder used only by BaseFightAbilityLite; it is overwritten on each call.
    /// </summary>
    private CharacterAttributes _attributesTemplete = new CharacterAttributes();
    private CharacterAttributes _buffAttributes = new CharacterAttributes();
    private CharacterAttributes _totalAttributes = new CharacterAttributes();
    /// <summary>
    /// _totalAttributes summed and then Applied; _finalAttributes is the raw sum plus global buffs,
    /// Applied once, and is the input to UpdateFightAbility.
    /// </summary>
    private CharacterAttributes _finalAttributes = new CharacterAttributes();
    private CharacterAttributesExtras _finalAttributesExtras = new CharacterAttributesExtras();
    /// <summary>
    /// Holds a snapshot of the final attributes from when the first change bit was set; after
    /// UpdateFinalAttributesDelta it holds the difference instead.
    /// </summary>
    private CharacterAttributesMin _attributesDelta = new CharacterAttributesMin();
    /// <summary>
    /// Static scratch shared by every Character instance. FinalAttributesWithTemporaryBuff returns
    /// s_attributesTemp itself, so a later call on any character overwrites what an earlier caller
    /// holds.
    /// </summary>
    private static CharacterAttributesMin s_attributesMinTemp = new CharacterAttributesMin();
    private static CharacterAttributes s_attributesTemp = new CharacterAttributes();

    /// <summary>
    /// Fight power from the static blood system, added after the skill factor in UpdateFightAbility
    /// and not included in any attribute sum.
    /// </summary>
    private float _staticHpFightAbility;
    /// <summary>
    /// Like _attributesDelta, this first holds the fight ability snapshot and then the difference.
    /// </summary>
    private float _fightAbilityDelta;
    private int _attributeChangeType;
    private float _fightAbility;
    private float _baseFightAbility;
    private float _soulFightAblity;
    private float _skillFightFactor;

    private bool _isUnlocked = false;


    /// <summary>
    /// Passing true runs Init through the IsUnlocked setter; false leaves the character with no
    /// subscriptions until it is unlocked later.
    /// </summary>
    public Character(CharacterInfos info,bool isUnlocked =false)
    {
        _info = info;
        IsUnlocked = isUnlocked;
    }

    public CharacterAttributesMin AttributesDelta { get { return _attributesDelta; } }

    public bool IsUnlocked
    {
        get { return _isUnlocked;}
        set
        {
            // Unlocking is one way: once true, assigning false is ignored, and assigning true
            // again does not rerun Init, so handlers are subscribed only once.
            if (_isUnlocked || _isUnlocked==value)
                return;
            _isUnlocked = value;
            if(_isUnlocked)
            Init();

        }
    }

    private void Init()
    {
        
        // Subscriptions come first, then every source bucket is loaded; UpdateAttributes runs last
        // because it fills base attributes and does the final full recalculation.
        var gameManager = GameManager.Instance;
        var mainPlayer = gameManager.MainPlayer;
        //监听属性事件
        mainPlayer.OnCharacterListReceivedEvent += OnCharacterListChanged;
        mainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
        gameManager.SoulPressMgr.AttributesChangedEvent += OnSoulPressAttributesChanged;
        gameManager.KnifeMgr.AttributesChangedEvent += OnKnifeAttributesChanged;
        gameManager.SoulSkeletonMgr.AttributesChangedEvent += OnSoulSkeletonAttributesChanged;
        gameManager.Equipment.OnEquipInfoChangedEvent += OnEquipmentInfoChanged;
        gameManager.TitleMgr.OntitleActiveChangeEvent += OnTitleChanged;

        var buffMgr= gameManager.BuffMgr;
        buffMgr.OnBuffChangedEvent += OnBuffChanged;
        buffMgr.OnGlobalBuffChangedEvent += OnGlobalBuffChanged;

        gameManager.SkillMgr.OnPassiveSkillChangedEvent += OnPassiveSkillChanged;

        gameManager.StaticBloodMgr.InfoChangedEvent += OnStaticBloodInfoChanged;
        gameManager.BengYuZhiLiMgr.InfoChangedEvent += OnBengYuZhiLiChanged;

        // Assigning through the setter rebuilds _skillList and sets the Skill bit. As the first
        // bit after None, it snapshots the still empty final attributes and zero fight ability, so
        // the first reported delta measures from zero.
        SkillInfoList = Info.GetSkillInfo();//生成角色Skill
        InitEquipmentList();
        UpdateSoulPress();
        UpdateKnife();
        UpdateBengYuZhiLiAttributes();
        UpdateSoulSkeletonAttributes();
        // UpdateTitleAttributes also recalculates final attributes, but base attributes are still
        // empty at this point, so that result is replaced by UpdateAttributes below.
        UpdateTitleAttributes();
        UpdateStaticBloodAttributes();
        CurAttributeChangeType |= (int)AttributeChangeType.Unlock;
        UpdateFinalAttributesExtras();
        UpdateAttributes();
    }
    /// <summary>
    /// 当前角色属性发生变化的类型
    /// </summary>
    public int CurAttributeChangeType
    {
        get { return _attributeChangeType; }
        private set
        {
            // A snapshot is taken only on the step from None to a non-None value. Example: None to
            // LevelUp snapshots; LevelUp to LevelUp|Buff does not, so the delta covers every
            // change since the first one.
            if (_attributeChangeType == value)
                return;
            if (_attributeChangeType == (int)AttributeChangeType.None)
            {
                _attributesDelta.Set(_finalAttributes);
                _fightAbilityDelta = _fightAbility;
            }
            _attributeChangeType = value;
        }
    }

    /// <summary>
    /// Appends one Equipment per equip info entry; it is called only from Init, which runs once per
    /// instance.
    /// </summary>
    private void InitEquipmentList()
    {
        var equipInfo = _info.GetEquipInfo();
        for (int i = 0; i < equipInfo.Count; i++)
        {
            var equip = new Equipment(equipInfo[i]);
            _equipmentList.Add(equip);
        }
    }

    public void Destroy()
    {
        // A character that was never unlocked never subscribed, so there is nothing to remove.
        if (!_isUnlocked)
            return;
        var gameManager = GameManager.Instance;
        var mainPlayer = gameManager.MainPlayer;
        mainPlayer.OnCharacterListReceivedEvent -= OnCharacterListChanged;
        mainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
        gameManager.TitleMgr.OntitleActiveChangeEvent -= OnTitleChanged;
        gameManager.Equipment.OnEquipInfoChangedEvent -= OnEquipmentInfoChanged;
        var buffMgr = gameManager.BuffMgr;
        buffMgr.OnBuffChangedEvent -= OnBuffChanged;
        buffMgr.OnGlobalBuffChangedEvent -= OnGlobalBuffChanged;
        
        gameManager.SoulPressMgr.AttributesChangedEvent -= OnSoulPressAttributesChanged;
        gameManager.KnifeMgr.AttributesChangedEvent -= OnKnifeAttributesChanged;
        gameManager.SoulSkeletonMgr.AttributesChangedEvent -= OnSoulSkeletonAttributesChanged;

        gameManager.SkillMgr.OnPassiveSkillChangedEvent -= OnPassiveSkillChanged;

        gameManager.StaticBloodMgr.InfoChangedEvent -= OnStaticBloodInfoChanged;

        gameManager.BengYuZhiLiMgr.InfoChangedEvent -= OnBengYuZhiLiChanged;
    }


    /// <summary>
    /// 角色列表发生了变化
    /// </summary>
    private void OnCharacterListChanged()
    {
        UpdateFriendships();
    }

    /// <summary>
    /// 角色信息变化
    /// </summary>
    /// <param name="character"></param>
    /// <param name="type"></param>
    private void OnCharacterInfoChanged(Character character, CharacterChangedType type)
    {
        // The event fires for any character, not just this one; another character's stage up or
        // unlock can activate bond levels, so friendships are rebuilt. ExceedGrowth changes are
        // ignored.
        if (type == CharacterChangedType.ExceedGrowth)
            return;
        if (type == CharacterChangedType.StageUp)
            CurAttributeChangeType |= (int)AttributeChangeType.FriendShipCharStageUp;
        else if (type == CharacterChangedType.Unlock)
            CurAttributeChangeType |= (int)AttributeChangeType.FriendShipCharUnlock;
        UpdateFriendships();
    }

    /// <summary>
    /// Does nothing while locked. Otherwise it recomputes base attributes, which reads the current
    /// player level.
    /// </summary>
    public void LevelUp()
    {
        if (!IsUnlocked)
            return;
        CurAttributeChangeType |= (int)AttributeChangeType.LevelUp;
        UpdateAttributes();
    }

    //属性：崩玉之力
    private void OnBengYuZhiLiChanged(ChangeType type, int charId)
    {
        // The bit is set even for ChracterChage, but that type returns before any recalculation.
        CurAttributeChangeType |= (int)AttributeChangeType.BengYu;
        if (type == ChangeType.ChracterChage)
            return;
        UpdateBengYuZhiLiAttributes();
        UpdateFinalAttributes();
        UpdateFightAbility();
    }

    private void UpdateBengYuZhiLiAttributes()
    {
        _bengYuZhiLiAttributes.Clear();
        // Looked up by this character's HogyoKuPowerId, so changing BengYuId takes effect the next
        // time this runs.
        var bengYuZhiLiAttr = GameManager.Instance.BengYuZhiLiMgr.GetBengYuZhiLiAttr(_info.HogyoKuPowerId);    
        _bengYuZhiLiAttributes.Set(bengYuZhiLiAttr);
    }

    public void OnEquipmentInfoChanged(int characterId, Equipment equip, EquipmentAttributeType type)
    {
        // The event is broadcast for all characters; it is filtered by id and by reference
        // membership in this character's list.
        if (_info.CharId != characterId || !_equipmentList.Contains(equip))
            return;

        var attrType = (EquipmentAttributeType) type;
        // Other change types set no bit but still recalculate; if no bit is pending,
        // UpdateFinalAttributesDelta reports nothing.
        if (attrType == EquipmentAttributeType.LevelUp)
        {
            CurAttributeChangeType |= (int) AttributeChangeType.EquipLevelUp;
        }
        else if (attrType == EquipmentAttributeType.Breach)
        {
            CurAttributeChangeType |= (int) AttributeChangeType.EquipBreach;
        }
        else if (attrType == EquipmentAttributeType.ExceedGrowth)
        {
            CurAttributeChangeType |= (int) AttributeChangeType.EquipGrowthLevel;
        }

        UpdateFinalAttributes();
    }
    
    #region  称号属性
    private void OnTitleChanged()
    {
        CurAttributeChangeType |= (int)AttributeChangeType.Title;
        UpdateTitleAttributes();
       // UpdateTitleAttributes has already recalculated final attributes and fight ability; this
       // call repeats the fight ability step.
       UpdateFightAbility();
    }
    private void UpdateTitleAttributes()
    {
        _titleAttributes.Clear();
        // Read from the manager without a character id, so every character gets the same title
        // bonus; the same holds for soul press, knife and soul skeleton.
        CharacterAttributesMin attributes = GameManager.Instance.TitleMgr.Attributes;
        _titleAttributes.Set(attributes);
        UpdateFinalAttributes();
    }

    #endregion
    
    #region 灵压属性

    private void OnSoulPressAttributesChanged(bool isLose,SoulPressChangeType type)
    {
        CurAttributeChangeType |= (int)AttributeChangeType.SoulPress;
        UpdateSoulPress();
        // UpdateSoulPress only refills the bucket, so this call is what pushes the change into the
        // final attributes.
        UpdateFinalAttributes();
    }

    private void UpdateSoulPress()
    {
        _soulPressAttributes.Clear();
        CharacterAttributesMin attributes = GameManager.Instance.SoulPressMgr.Attributes;
        _soulPressAttributes.Set(attributes);
    }

    #endregion

    #region 灵刀属性

    private void OnKnifeAttributesChanged()
    {
        CurAttributeChangeType |= (int)AttributeChangeType.Knife;
        UpdateKnife();
        UpdateFinalAttributes();
    }

    private void UpdateKnife()
    {
        _knifeAttributes.Clear();
        CharacterAttributesMin attributes = GameManager.Instance.KnifeMgr.Attributes;
        _knifeAttributes.Set(attributes);
    }

    #endregion

    #region 灵骸属性

    private void OnSoulSkeletonAttributesChanged()
    {
        CurAttributeChangeType |= (int)AttributeChangeType.SoulSkeleton;
        UpdateSoulSkeletonAttributes();
        UpdateFinalAttributes();
    }

    private void UpdateSoulSkeletonAttributes()
    {
        _soulSkeletonAttributes.Clear();
        CharacterAttributesMin attributes = GameManager.Instance.SoulSkeletonMgr.Attributes;
        _soulSkeletonAttributes.Set(attributes);
    }
    #endregion

    #region 静血装
    private void OnStaticBloodInfoChanged(StaticBloodMgr.ChangeType type, int charId)
    {
        // No character id check: every unlocked character recalculates. Static blood changes only
        // fight ability, not attributes.
        CurAttributeChangeType |= (int)AttributeChangeType.StaticBlood;
        UpdateStaticBloodAttributes();
        UpdateFightAbility();
    }

    private void UpdateStaticBloodAttributes()
    {
        _staticHpFightAbility = 0;
   
        // GetFightPower is static and keyed by this character's StaticBloodId.
        _staticHpFightAbility = StaticBloodMgr.GetFightPower(_info.StaticBloodId);
    }
    #endregion

    public void UpdateFinalAttributesDelta()
    {
        // With nothing pending, both deltas are zeroed so readers see no change.
        if (CurAttributeChangeType==(int)AttributeChangeType.None)
        {
            _fightAbilityDelta = 0;
            _attributesDelta.Clear();
            return;
        }

        // The snapshot is copied out first because _attributesDelta is overwritten on the next
        // line. Example: snapshot fight ability 1000, current 1200, so the delta is 200 and the
        // event fires.
        s_attributesMinTemp.Set(_attributesDelta);
        _attributesDelta.Set(_finalAttributes);
        _attributesDelta.Sub(s_attributesMinTemp);
        _fightAbilityDelta = _fightAbility - _fightAbilityDelta;

        // Only gains in fight ability or mp raise the event; losses and gains in other attributes
        // pass silently, although the deltas stay readable until the next change.
        if(_fightAbilityDelta >0 || _attributesDelta.mp >0)
            if (OnAttributeChangedEvent != null)
                OnAttributeChangedEvent(this, _attributeChangeType);
        // Resetting to None re-arms the snapshot for the next change.
        CurAttributeChangeType = (int) AttributeChangeType.None;
    }

    public string AttributesToString()
    {
        // New local objects keep this text dump from touching the cached fields. Soul press, knife
        // and soul skeleton are read from the managers, not from the cached buckets.
        CharacterAttributes totalAttr = new CharacterAttributes();
        totalAttr.Clear();
        var gameManager = GameManager.Instance;
        var characterConfig = ConfigManager.Instance.Character.GetConfigById(_info.CharId);
        string str = LanUtil.GetLanStr(characterConfig.Name) + " ID:" + _info.CharId + " 阶级:" + _info.StageLevel +
                     "\n总战斗力:" + _fightAbility + "\n";
        str += "\t基础战斗力:" + _baseFightAbility + " 鬼道战斗力:" + _soulFightAblity + " 技能系数:" +
               _skillFightFactor + "\n";

        str += "基本属性:\n\t";
        str += _baseAttributes.ToString();
        totalAttr.Add(_baseAttributes);

        CharacterAttributesMin equipAttributes = new CharacterAttributesMin();
        equipAttributes.Clear();
        for (int i = 0; i < _equipmentList.Count; i++)
        {
            equipAttributes.Add(_equipmentList[i].Attributes);
        }
        str += "\n装备属性:\n\t";
        str += equipAttributes.ToString();
        totalAttr.Add(equipAttributes);

        str += "\n称号属性:\n\t";
        str += _titleAttributes.ToString();
        totalAttr.Add(_titleAttributes);

        var soulPressAttr = gameManager.SoulPressMgr.Attributes;
        str += "\n灵压属性:\n\t";
        str += soulPressAttr.ToString();
        totalAttr.Add(soulPressAttr);

        var knifeAttr = gameManager.KnifeMgr.Attributes;
        str += "\n斩魄刀属性:\n\t";
        str += knifeAttr.ToString();
        totalAttr.Add(knifeAttr);

        var soulSkeletonAttr = gameManager.SoulSkeletonMgr.Attributes;
        str += "\n灵骸属性:\n\t";
        str += soulSkeletonAttr.ToString();
        totalAttr.Add(soulSkeletonAttr);

        str += "\n静血装:\n\t";
        str +=
            string.Format("能量值:{0},血量:{1},战斗力:{2}", gameManager.StaticBloodMgr.GetTotalEnergy(_info.StaticBloodId),
                StaticBloodMgr.GetHp(_info.StaticBloodId), StaticBloodMgr.GetFightPower(_info.StaticBloodId));
        CharacterAttributes friendshipAttr = new CharacterAttributes();
        for (int i = 0; i < _friendshipList.Count; i++)
        {
            friendshipAttr.Add(_friendshipList[i].Attributes);
        }
        str += "\n羁绊属性:\n\t";
        str += friendshipAttr.ToString();
        totalAttr.Add(friendshipAttr);

        var bengYuZhiLiAttr = _bengYuZhiLiAttributes;
        str += "\n崩玉之力属性:\n\t";
        str += bengYuZhiLiAttr.ToString();
        ConfigManager configMgr = ConfigManager.Instance;
        // Config entry 1 of GlobalSetting supplies the fight ability factors used everywhere in
        // this class.
        GlobalSetting globalSetting = ConfigManager.Instance.GlobalSetting.GetConfigById(1);
        var fightAbilityFactor = globalSetting.FightAbilityFactor;
        // This is the same formula as the base term in UpdateFightAbility, applied only to the
        // bengyu bucket to show its share.
        var bengYuzhiliAbility = (bengYuZhiLiAttr.atk * fightAbilityFactor.atk * (1 + bengYuZhiLiAttr.crit * fightAbilityFactor.crit) + bengYuZhiLiAttr.def * fightAbilityFactor.def + bengYuZhiLiAttr.hp * fightAbilityFactor.hp + bengYuZhiLiAttr.sta * fightAbilityFactor.sta) * 0.02f;
        totalAttr.Add(bengYuZhiLiAttr);
        str += "\n崩玉之力添加战斗力:\n\t";
        str += bengYuzhiliAbility.ToString();

        var buffMgr = GameManager.Instance.BuffMgr;
        str += "\n角色Buff:";
        str += buffMgr.BuffAttributesToString(_buffList);
        str += "\n角色Buff总属性:\n\t" + _buffAttributes;
        totalAttr.Add(_buffAttributes);
        // Global buffs are added after the character's own buffs; Apply then runs once over the
        // whole sum, matching UpdateFinalAttributes.
        totalAttr.Add(buffMgr.GlobalBuffAttributes);

        str += "\n角色总属性:\n\t";
        str += totalAttr.ToString();

        str += "\n角色最终属性:\n\t";
        // The raw total is printed before Apply and the applied result after it, so both stages
        // show.
        totalAttr.Apply();
       
        str += totalAttr.ToString();

        return str;
    }


    private void UpdateFinalAttributes()
    {
        // Static blood is not summed here; it only enters the fight ability. Every path that
        // changes a bucket ends here, and this always ends in UpdateFightAbility.
        _totalAttributes.Clear();
        _finalAttributes.Clear();
        //基本属性总和
        _totalAttributes.Add(_baseAttributes);
        _totalAttributes.Add(_soulPressAttributes);
        _totalAttributes.Add(_knifeAttributes);
        _totalAttributes.Add(_soulSkeletonAttributes);
        _totalAttributes.Add(_bengYuZhiLiAttributes);
        //装备属性
        for (int i = 0; i < _equipmentList.Count; i++)
         {
            _totalAttributes.Add(_equipmentList[i].Attributes);
        }
        //羁绊属性
        for (int i = 0; i < _friendshipList.Count; i++)
         {
            _totalAttributes.Add(_friendshipList[i].Attributes);
        }

        _totalAttributes.Add(_titleAttributes);

        _totalAttributes.Add(_buffAttributes);
   
        //最终角色属性
        _finalAttributes.Add(_totalAttributes);//总和
        _totalAttributes.Apply();
        _finalAttributes.Add(GameManager.Instance.BuffMgr.GlobalBuffAttributes);

        _finalAttributes.Apply();
        UpdateFightAbility();
    }

    /// <summary>
    /// If the config is missing, this returns without clearing, so earlier extras stay. Pct values
    /// are stored in ten-thousandths: DashSpCostPct 5000 becomes 0.5.
    /// </summary>
    private void UpdateFinalAttributesExtras()
    {
        var charConfig = ConfigManager.Instance.Character.GetConfigById(_info.CharId);
        if (charConfig == null)
            return;
        _finalAttributesExtras.Clear();
        _finalAttributesExtras.mpCostRatio = 1;
        _finalAttributesExtras.mpRecoverSpeed = charConfig.MpRecoverSpeed;
        _finalAttributesExtras.mpHitRecover = 0;
        _finalAttributesExtras.mpHurtRecover = charConfig.HurtMpRecover;
        _finalAttributesExtras.spDashCostPct = charConfig.DashSpCostPct * 0.0001f;
        _finalAttributesExtras.spDefenceCostPct = 1f;
        _finalAttributesExtras.spRecoverSpeedPct = charConfig.SpRecoverSpeedPct * 0.0001f;

        // Global extras are added on top of the per-character defaults; these extras never feed
        // the fight ability.
        _finalAttributesExtras.Add(GameManager.Instance.BuffMgr.GlobalAttributesExtras);
    }
    /// <summary>
    /// Base = (atk*fa*(1+crit*fc) + def*fd + hp*fh + sta*fs) * 0.02. Example: atk 100, fa 1, crit
    /// 0.5, fc 1, other terms 0 gives 150*0.02 = 3.
    /// </summary>
    private void UpdateFightAbility()
    {
        var finalConfig = _finalAttributes;
        var configMgr = ConfigManager.Instance;
        GlobalSetting globalSetting = ConfigManager.Instance.GlobalSetting.GetConfigById(1);
        var fightAbilityFactor = globalSetting.FightAbilityFactor;

        _baseFightAbility = (finalConfig.atk * fightAbilityFactor.atk *(1f+finalConfig.crit * fightAbilityFactor.crit)+finalConfig.def * fightAbilityFactor.def +finalConfig.hp * fightAbilityFactor.hp +finalConfig.sta * fightAbilityFactor.sta)*0.02f;

        _soulFightAblity = 0;
        List<SoulAbilityInfo> list = _info.GetSoulAbilityInfos();
        for (int i = 0; i < list.Count; i++)
        {   
          SoulAbilityConfig soulAbilityConfig = configMgr.SoulAbility.GetConfigById(list[i].Id);
          // Each soul ability adds its configured FightAbility times its level, so level 0 adds
          // nothing.
          _soulFightAblity += soulAbilityConfig.FightAbility*list[i].SoulAbilityLevel;
        }

        _skillFightFactor = 0;

        for (int i = 0; i < _skillList.Count; i++)
        {
            SkillConfig skillConfig = configMgr.Skill.GetConfigById(_skillList[i].id);
            _skillFightFactor += skillConfig.SkillFightAbilityFactor;
        }

        // Factors are in ten-thousandths plus one: two skills at 500 each give 1.1, and an empty
        // skill list gives 1.
        _skillFightFactor = _skillFightFactor*0.0001f + 1f;

        //灵骸战斗力公式：(（攻击x系数+防御x系数+HPx系数+STAx系数）x乘算属性值 + 灵骸战斗力) x 技能战斗力系数 + 静血装战斗力   
        _fightAbility = (_baseFightAbility + _soulFightAblity) * _skillFightFactor+_staticHpFightAbility;
    }

    /// <summary>
    /// 轻量化的参阅实战力(战斗力简化计算,玩法对战斗力有强依赖)
    /// </summary>
    /// <param name="systemType"></param>
    /// <returns></returns>
    public float BaseFightAbilityLite(BattleSystemType systemType)
    {
        // This is a reduced sum: base, equipment, friendships, only SpecialTraining and
        // PassiveSkill buffs, and global buffs. It leaves out soul press, knife, soul skeleton,
        // bengyu, title and static blood. It reuses _soulFightAblity and _skillFightFactor from
        // the last UpdateFightAbility.
        _attributesTemplete.Clear();
        //基本属性总和
        _attributesTemplete.Add(_baseAttributes);
        //装备属性
        for (int i = 0; i < _equipmentList.Count; i++)
        {
            _attributesTemplete.Add(_equipmentList[i].Attributes);
        }
        //羁绊属性
        for (int i = 0; i < _friendshipList.Count; i++)
        {
            _attributesTemplete.Add(_friendshipList[i].Attributes);
        }
        //buffList
        SystemBuffConfigs systemBuffConfigs = ConfigManager.Instance.SystemBuff;
        for (int i = 0; i < _buffList.Count; i++)
        {
            BuffInfo buff = _buffList[i];
            SystemBuffConfig config = systemBuffConfigs.GetConfigById(buff.Id);
            // Buffs with no config are skipped here.
            if (config == null)
                continue;
            
            switch ((SystemBuffType) config.Type)
            {
                case SystemBuffType.SpecialTraining:
                case SystemBuffType.PassiveSkill:
                    break;
                default:
                    continue;
            }

            int level = buff.Level;
            // Enhance is in ten-thousandths: 2500 gives a ratio of 1.25.
            float enhanceRatio = 1 + buff.Enhance * 0.0001f;

            AttributeTypeValueEx[] attributes = config.Attributes;
            for (int j = 0; j < attributes.Length; j++)
            {
                _attributesTemplete.Add(attributes[j], level, enhanceRatio);
            }
        }
        _attributesTemplete.Add(GameManager.Instance.BuffMgr.GlobalBuffAttributes);
        _attributesTemplete.Apply();
        ConfigManager configMgr = ConfigManager.Instance;
        GlobalSetting globalSetting = ConfigManager.Instance.GlobalSetting.GetConfigById(1);
        var fightAbilityFactor = globalSetting.FightAbilityFactor;

        float baseAbility = (_attributesTemplete.atk * fightAbilityFactor.atk *(1f+_attributesTemplete.crit * fightAbilityFactor.crit)+_attributesTemplete.def * fightAbilityFactor.def +_attributesTemplete.hp * fightAbilityFactor.hp +_attributesTemplete.sta * fightAbilityFactor.sta)*0.02f;

        return (baseAbility + _soulFightAblity) * _skillFightFactor;
    }

    /// <summary>
    /// atk, def, sta and hp are config values times the growth ratio. Crit is converted from
    /// ten-thousandths and not scaled. mp comes from the exceed growth entry at GrowthLevel.
    /// Example: Atk 200 at ratio 1.5 gives 300; Crit 1500 gives 0.15.
    /// </summary>
    private void UpdateAttributes()
    {
        var configMgr = ConfigManager.Instance;
        var config = configMgr.Character.GetConfigById(_info.CharId);
        if (config == null)
        {
            return;
        }
        // Player level is read only here, so a player level change shows up only once something
        // calls this method.
        int playerLevel = GameManager.Instance.MainPlayer.PlayerInfo.PlayerLevel;
        float growthRatio = GetGrowthRatio(playerLevel, _info.StageLevel, _info.GrowthLevel);

        _baseAttributes.atk = config.Atk * growthRatio;
        _baseAttributes.def = config.Def * growthRatio;
        _baseAttributes.crit = config.Crit* 0.0001f;


        _baseAttributes.sta = config.Sta * growthRatio;
        _baseAttributes.hp = config.Hp * growthRatio;

        var exceedGrowthConfig = configMgr.ExceedGrowthConfig.GetConfigById(_info.GrowthLevel);
        _baseAttributes.mp = exceedGrowthConfig.Mp;

        UpdateFinalAttributes();
    }

    private void UpdateFriendships()
    {
        // The list is cleared before the config check, so a missing config leaves the character
        // with no bonds.
        _friendshipList.Clear();
        var config = ConfigManager.Instance.Character.GetConfigById(_info.CharId);
        if (config == null)
        {
            return;
        }
        int[] friendIds = config.FriendShip;
        for (int i = 0; i < friendIds.Length; ++i)
        {
            // Each friend id adds at most one FriendShip, built from its highest consecutively
            // active level.
            var friendshipLv = GetMaxActiveFriendshipLevel(friendIds[i]);
            if (friendshipLv != null)
                _friendshipList.Add(new FriendShip(friendshipLv.ID));
        }
        UpdateFinalAttributes();
    }
    
    /// <summary>
    /// 获取最高的已激活的羁绊信息
    /// </summary>
    /// <param name="friendshipId"></param>
    /// <returns></returns>
    private static FriendshipLevelConfig GetMaxActiveFriendshipLevel(int friendshipId)
    {
        FriendshipConfigs fsConfigs = ConfigManager.Instance.Friendship;
        FriendshipConfig fsConfig = fsConfigs.GetConfigById(friendshipId);
        if (fsConfig == null)
            return null;
            
        //这里具体返回的id 分档在策划那里 具体策划分档写入SetTable工具处理
        FriendshipLevelConfigs fsLvConfigs = ConfigManager.Instance.FriendshipLevel;
        FriendshipLevelConfig lastActiveFsLvConfig = null;
        // Level ids are FriendshipID*100+n, counting n up from 1. Example: 1101 gives 110101,
        // 110102 and so on. If 110101 and 110102 are active and 110103 is not, the scan stops
        // there and returns 110102, even if a later level would pass.
        int beginIdx = fsConfig.FriendshipID * 100;// 如1101*100
        int offset = 1;
        while (true)
        {
            int newIdx = beginIdx + offset;// 如1101*100 + 1*1 = 110101
            FriendshipLevelConfig tryGetFsLv = fsLvConfigs.FindConfigById(newIdx);
            if (tryGetFsLv == null)
                break;

            if (IsFriendshipLevelActived(tryGetFsLv))
            {
                lastActiveFsLvConfig = tryGetFsLv;
                ++offset;
            }
            else
                break;
        }
        return lastActiveFsLvConfig;
    }
    // 对应的羁绊是否已激活
    public static bool IsFriendshipLevelActived(FriendshipLevelConfig config)
    {
        if (config == null)
            return false;

        var mainPlayer = GameManager.Instance.MainPlayer;
        // Every RankNeed entry must be met, and an empty array counts as active.
        bool ret = true;
        for (int i = 0; i < config.RankNeed.Length; ++i)
        {
            FriendshipRankNeed node = config.RankNeed[i];

            if (!mainPlayer.IsMeetFriendshipRequirement(node))
            {
                ret = false;
                break;
            }
        }
        return ret;
    }
    



    #region buff属性
    private void OnBuffChanged(BuffInfo buff, GlobalBuffUpdateType type)
    {
        // Buffs belonging to other characters are ignored; AddBuff and RemoveBuff check
        // membership, so a duplicate add or a missing remove changes nothing.
        if (buff.CharacterId != _info.CharId)
            return;
        if (type == GlobalBuffUpdateType.Add)
            AddBuff(buff);
        else if (type == GlobalBuffUpdateType.Remove)
            RemoveBuff(buff);
        CurAttributeChangeType |= (int)AttributeChangeType.Buff;
        UpdateBuffAttributes();
    }

    private void OnGlobalBuffChanged(GlobalBuffUpdateType type, bool isTimeLimited)
    {
        // Time-limited global buffs are not folded in here; they appear only through
        // FinalAttributesWithTemporaryBuff.
        if (isTimeLimited)
            return;

        CurAttributeChangeType |= (int)AttributeChangeType.GlobalBuff;
        // Global buffs also change extras, so extras are refreshed before the full recalculation.
        UpdateFinalAttributesExtras();
        UpdateFinalAttributes();
        
    }

    private void AddBuff(BuffInfo buff)
    {
        if (_buffList.Contains(buff))
            return;
        _buffList.Add(buff);
    }

    public void RemoveBuff(BuffInfo buff)
    {
        if (!_buffList.Contains(buff))
            return;
        _buffList.Remove(buff);
    }
    private void UpdateBuffAttributes()
    {
        var systemBuffConfigs = ConfigManager.Instance.SystemBuff;
        _buffAttributes.Clear();

        // Each buff adds every attribute in its config, scaled by its level and its enhance ratio;
        // the full recalculation then follows.
        for (int i = 0; i < _buffList.Count; i++)
        {
            BuffInfo buff = _buffList[i];
            int level = buff.Level;
            float enhanceRatio = 1 + buff.Enhance*0.0001f;
            SystemBuffConfig systemBuffConfig = systemBuffConfigs.GetConfigById(buff.Id);
            AttributeTypeValueEx[] systemBuffAttributes = systemBuffConfig.Attributes;
            for (int j = 0; j < systemBuffAttributes.Length; j++)
            {
                _buffAttributes.Add(systemBuffAttributes[j],level,enhanceRatio);
            }
        }
        UpdateFinalAttributes();
    }
    #endregion

    #region 被动技能
    private void OnPassiveSkillChanged(PassiveSkillInfo skill, PassiveSkillUpdateType type)
    {
        // Skills belonging to other characters are ignored. This sets the PassiveSkill bit and
        // recomputes only the fight ability, not the attribute sums.
        if (skill.characterId != _info.CharId)
            return;
        if (type == PassiveSkillUpdateType.Add)
            AddPassiveSkill(skill);
        else if (type == PassiveSkillUpdateType.Remove)
            RemovePassiveSkill(skill);
        CurAttributeChangeType |= (int)AttributeChangeType.PassiveSkill;
        UpdateFightAbility();
    }

    private void AddPassiveSkill(PassiveSkillInfo skill)
    {
        if (_passiveSkillList.Contains(skill))
            return;
        _passiveSkillList.Add(skill);

    }
    private void RemovePassiveSkill(PassiveSkillInfo skill)
    {
        if (!_passiveSkillList.Contains(skill))
            return;
        _passiveSkillList.Remove(skill);
    }
    #endregion

    public CharacterInfos Info
    {
        get { return _info; }
    }

    public List<Equipment> EquipmentList
    {
        get { return _equipmentList; }
    }

    public List<FriendShip> FriendshipList
    {
        get { return _friendshipList; }
    }

    public List<BuffInfo> BuffList
    {
        get { return _buffList; }
    }

    public List<PassiveSkillInfo> PassiveSkillList
    {
        get { return _passiveSkillList; }
    }

    public List<SkillInfo> SkillInfoList
    {
        // The getter reads from _info every time; the setter writes to _info and rebuilds
        // _skillList from it.
        get { return _info.GetSkillInfo(); }
        set
        {
            var infoList = value;
            _info.SetSkillInfo(infoList);
            _skillList.Clear();
            for (int i = 0; i < infoList.Count; i++)
            {
                var info = infoList[i];
                Skill skill;
                skill.id = info.SkillId;
                // Enhance is stored as a fraction from ten-thousandths: 3000 gives 0.3.
                skill.enhanceFactor = info.Enhance * 0.0001f;
                _skillList.Add(skill);
            }
            CurAttributeChangeType |= (int)AttributeChangeType.Skill;
            UpdateFightAbility();
            
        }
    }

    public List<Skill> SkillList
    {
        get { return _skillList; }
    }

    public List<SoulAbilityInfo> SoulAbilityList
    {
        get { return _info.GetSoulAbilityInfos(); }
    }

    public List<SpecialTrainingBuffInfo> SpecialTrainingList
    {
        get { return _info.GetSpecialTrainingBuffInfos(); }
    }

    public CharacterAttributesMin BaseAttributes
    {
        get { return _baseAttributes; }
    }

    public CharacterAttributes TotalAttributes
    {
        get { return _totalAttributes; }
    }

    public CharacterAttributes FinalAttributes
    {
        get { return _finalAttributes; }
    }

    public CharacterAttributesExtras FinalAttributesExtras
    {
        get { return _finalAttributesExtras; }
    } 

    /// <summary>
    /// 修为
    /// </summary>
    public int Stage
    {
        get { return _info.StageLevel; }
        set
        {
            // Assigning the same stage is a no-op; otherwise it sets StageUp and recomputes base
            // attributes, with no unlock check.
            if (_info.StageLevel == value)
                return;
            _info.StageLevel = value;
            CurAttributeChangeType |= (int)AttributeChangeType.StageUp;
            UpdateAttributes();
        }
    }
    /// <summary>
    /// 静血装
    /// </summary>
    public int StaticBloodId
    {
        get { return _info.StaticBloodId; }
        set {
            // Only stores the id; static blood fight power is refreshed in
            // OnStaticBloodInfoChanged, which reads it.
            if (_info.StaticBloodId == value)
                return;
            _info.StaticBloodId = value;
        }
    }

    /// <summary>
    /// 崩玉之力
    /// </summary>
    public int BengYuId
    {
        get { return _info.HogyoKuPowerId; }
        set{
                // Only stores the id; UpdateBengYuZhiLiAttributes reads it when the bengyu event
                // arrives.
                if (_info.HogyoKuPowerId == value)
                    return;
                _info.HogyoKuPowerId = value;
          }
    }

    /// <summary>
    /// 突破等级
    /// </summary>
    public int GrowthLevel
    {
        get { return _info.GrowthLevel; }
        set
        {
            if (_info.GrowthLevel == value)
                return;
            _info.GrowthLevel = value;
            CurAttributeChangeType |= (int)AttributeChangeType.CharacterGrowthLevel;
            UpdateAttributes();
        }
    }

    public int CharId
    {
        get { return _info.CharId; }
    }

    /// <summary>
    /// 最终战斗力
    /// </summary>
    public float FightAbility
    {
        get { return _fightAbility; }
    }

    /// <summary>
    /// 战斗力变化量
    /// </summary>
    public float FightAbilityDelta
    {
        get { return _fightAbilityDelta; }
    }


    /// <summary>
    /// 加上临时buff后的属性
    /// </summary>
    public CharacterAttributes FinalAttributesWithTemporaryBuff
    {
        get
        {
            // The returned object is the shared static s_attributesTemp: copy it before the next
            // call on any character, or it will be overwritten.
            s_attributesTemp.Set(_finalAttributes);
            GlobalBuffManager mgr = GameManager.Instance.BuffMgr;
            s_attributesTemp.Add(mgr.TemporaryGlobalBuffAttributes);
            s_attributesTemp.Apply();
            return s_attributesTemp;
        }
    }

    /// <summary>
    /// 获取角色增长数值的百分比
    /// </summary>
    /// <param name="playerLevel"></param>
    /// <param name="stage"></param>
    /// <param name="growthLevel"></param>
    /// <returns></returns>
    public static float GetGrowthRatio(int playerLevel, int stage, int growthLevel)
    {
        // The per-level rate grows linearly with player level. Example: a rate of 0.002 at player
        // level 50 gives 1 + 0.1 = 1.1.
        return 1 + GetGrowthRatio(stage, growthLevel) * playerLevel;
    }

    /// <summary>
    /// 超越成长率=超越成长数据表中基础成长.成长率x超越成长设定表基础成长=x
    /// 角色当前修为影响因素=超越成长数据表中单星角色成长.成长率*全部角色成长设定表w
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="growthLevel"></param>
    /// <returns></returns>
    public static float GetGrowthRatio(int stage, int growthLevel)
    {
        var config = ConfigManager.Instance.ExceedGrowthConfig.GetConfigById(growthLevel);
        var allExceedGrowth = ConfigManager.Instance.ExceedGrowthSetting.GetConfigById(1);
        // Both rates are in ten-thousandths: BaseGrowthRate 5000 with base growth 400 gives 0.5 *
        // 0.04 = 0.02 per player level.
        return config.BaseGrowthRate*0.0001f * allExceedGrowth.GetBaseGrowth(stage)*0.0001f;
    }
}
