/*
 * Creates the game's systems, exposes each one through a getter and relays the session lifecycle
 * to all of them. Awake subscribes InitSystems to GameInitializer's init event. InitSystems
 * constructs every system, records it in _systemList, and only then calls Init on each in list
 * order. OnGameLogin, OnGameStart and OnGameLogout walk the same list in that order; the last two
 * also set the state that CurGameState reports, and the two events fire after the systems have
 * been notified. OnDestroy unhooks from GameInitializer and calls Destroy on every system.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's systems. Creates them once the game has initialised, then tells each of them
/// about login, game start and logout, and destroys them with itself.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// A public field, so a value set in the scene overrides this default; Awake passes it to
    /// HttpLogMgr and GameVersion returns it.
    /// </summary>
    public string gameVersion = "1.0.0";
    /// <summary>
    /// GameStartPreloadList returns this same list object, so a caller that changes it changes the
    /// field.
    /// </summary>
    public List<TagNamePair> gameStartPreloadList = new List<TagNamePair>();

    /// <summary>
    /// Every system in creation order, which is also the order of the Init, OnLogin, OnStart,
    /// OnLogout and Destroy calls. Empty until InitSystems runs.
    /// </summary>
    private List<GameSystem> _systemList = new List<GameSystem>();
    private MainPlayer _mainPlayer;
    private SelectCharacterMgr _selectCharacterMgr;
    private MissionMgr _mission;
    private BattleMgr _battle;
    private BattlePrepareMgr _battlePrepareMgr;
    private ItemManager _itemMgr;
    private SystemUnlockMgr _systemUnLockMgr;
    private VipMgr _vipMgr;
    private RechargeMgr _rechargeMgr;
    private RechargeRankMgr _rechargeRankMgr;
    private MonthCardMgr _monthCardMgr;
    private GrowthCardMgr _growthCardMgr;
    private NewContinueChargeDayMgr _newContinueChargeDayMgr;
    private SignMgr _sign;
    private ShopMgr _shop;
    private LotteryMgr _lottery;
    private ExchangeMgr _exchange;
    private MillionLuckMgr _millionLuckMgr;
    private TitleMgr _titleMgr;
    private ArenaMgr _arenaMgr;
    private ArchiveMgr _archiveMgr;
    private AchievementMgr _achievementMgr;
    private GangActivityMgr _gangActivityMgr;
    private TopArenaMgr _topArenaMgr;
    private ButterflyMgr _butterflyMgr;
    private WarriorsMgr _warriorsMgr;
    private WorldBossMgr _worlBossMgr;
    private IchigoTrialMgr _trialMgr;
    private DestinyMgr _destinyMgr;
    private CampMgr _campMgr;
    private CampSpecialMgr _campSpecialMgr;
    private BaseCampMgr _baseCampMgr;
    private ExploreMgr _exploreMgr;
    private PetMgr _petMgr;
    private BengYuZhiLiMgr _bengYuZhiLiMgr;
    private GangMgr _gangMgr;
    private GangBattleMgr _gangBattleMgr;
    private FriendMgr _friendMgr;
    private ChatMgr _chatMgr;
    private CharacterRankMgr _characterRankMgr;
    private MainSceneMgr _mainSceneMgr;
    private HotSpringMgr _hotSpringMgr;
    private AssistCharacterMgr _assistCharacterMgr;
    private SoulResonanceMgr _soulResonanceMgr;
    private SoulAbilityMgr _soulAbilityMgr;
    private SoulSkeletonMgr _soulSkeletonMgr;
    private SoulPressMgr _soulPressMgr;
    private KnifeMgr _knifeMgr;
    private SkillMgr _skillMgr;
    private GlobalBuffManager _buffMgr;
    private StaticBloodMgr _staticBloodMgr;
    private ExceedGrowthMgr _exceedGrowthMgr;
    private SpecialTrainingMgr _specialTrainingMgr;
    private ErrorMgr _errorMgr;
    private EquipmentMgr _equipment;
    private TipsMgr _tipsMgr;
    private AllResourceUpdateManager _allResourceUpdateMgr;
    private LimitTimeChallengeManager _limitTimeChallengeMgr;
    private DiscoveryMgr _discoveryMgr;
    private EscortMgr _escortMgr;
    private GirlMgr _girlMgr;
    private CookMgr _cookMgr;
    /// <summary>
    /// None until OnGameStart sets Start, and back to None on logout. Battle is never stored here;
    /// CurGameState derives it.
    /// </summary>
    private GameState _curGameState = GameState.None;
    private ReactorMgr _reactorMgr;
    private SelectSoulResonanceMgr _selectSoulResonanceMgr;

    /// <summary>
    /// Both events fire after every system has had its matching call, and they carry the same
    /// isInit flag.
    /// </summary>
    public event Callback<bool> GameLoginEvent;
    public event Callback<bool> GameStartEvent;

    public string GameVersion
    {
        get
        {
            return gameVersion;
        }
    }

    public List<TagNamePair> GameStartPreloadList
    {
        get
        {
            return gameStartPreloadList;
        }
    }

    /// <summary>
    /// This getter, like each system getter below, returns null until InitSystems has run.
    /// </summary>
    public MainPlayer MainPlayer
    {
        get
        {
            return _mainPlayer;
        }
    }

    public SelectCharacterMgr SelectCharacterMgr
    {
        get
        {
            return _selectCharacterMgr;
        }
    }

    public MissionMgr Mission
    {
        get
        {
            return _mission;
        }
    }

    public BattleMgr Battle
    {
        get
        {
            return _battle;
        }
    }

    public BattlePrepareMgr BattlePrepareMgr
    {
        get
        {
            return _battlePrepareMgr;
        }
    }

    public ItemManager ItemMgr
    {
        get
        {
            return _itemMgr;
        }
    }

    public SystemUnlockMgr SystemUnLockMgr
    {
        get
        {
            return _systemUnLockMgr;
        }
    }

    public VipMgr VipMgr
    {
        get
        {
            return _vipMgr;
        }
    }

    public RechargeMgr RechargeMgr
    {
        get
        {
            return _rechargeMgr;
        }
    }

    public RechargeRankMgr RechargeRankMgr
    {
        get
        {
            return _rechargeRankMgr;
        }
    }

    public MonthCardMgr MonthCardMgr
    {
        get
        {
            return _monthCardMgr;
        }
    }

    public GrowthCardMgr GrowthCardMgr
    {
        get
        {
            return _growthCardMgr;
        }
    }

    public NewContinueChargeDayMgr NewContinueChargeDayMgr
    {
        get
        {
            return _newContinueChargeDayMgr;
        }
    }

    public SignMgr Sign
    {
        get
        {
            return _sign;
        }
    }

    public ShopMgr Shop
    {
        get
        {
            return _shop;
        }
    }

    public LotteryMgr Lottery
    {
        get
        {
            return _lottery;
        }
    }

    public ExchangeMgr Exchange
    {
        get
        {
            return _exchange;
        }
    }

    public MillionLuckMgr MillionLuckMgr
    {
        get
        {
            return _millionLuckMgr;
        }
    }

    public TitleMgr TitleMgr
    {
        get
        {
            return _titleMgr;
        }
    }

    public ArenaMgr ArenaMgr
    {
        get
        {
            return _arenaMgr;
        }
    }

    public ArchiveMgr ArchiveMgr
    {
        get
        {
            return _archiveMgr;
        }
    }

    public AchievementMgr AchievementMgr
    {
        get
        {
            return _achievementMgr;
        }
    }

    public GangActivityMgr GangActivityMgr
    {
        get
        {
            return _gangActivityMgr;
        }
    }

    public TopArenaMgr TopArenaMgr
    {
        get
        {
            return _topArenaMgr;
        }
    }

    public ButterflyMgr ButterflyMgr
    {
        get
        {
            return _butterflyMgr;
        }
    }

    public WarriorsMgr WarriorsMgr
    {
        get
        {
            return _warriorsMgr;
        }
    }

    public WorldBossMgr WorlBossMgr
    {
        get
        {
            return _worlBossMgr;
        }
    }

    public DestinyMgr DestinyMgr
    {
        get
        {
            return _destinyMgr;
        }
    }

    public IchigoTrialMgr TrialMgr
    {
        get
        {
            return _trialMgr;
        }
    }

    public CampMgr CampMgr
    {
        get
        {
            return _campMgr;
        }
    }

    public CampSpecialMgr CampSpecialMgr
    {
        get
        {
            return _campSpecialMgr;
        }
    }

    public BaseCampMgr BaseCampMgr
    {
        get
        {
            return _baseCampMgr;
        }
    }

    public ExploreMgr ExploreMgr
    {
        get
        {
            return _exploreMgr;
        }
    }

    public PetMgr PetMgr
    {
        get
        {
            return _petMgr;
        }
    }

    public BengYuZhiLiMgr BengYuZhiLiMgr
    {
        get
        {
            return _bengYuZhiLiMgr;
        }
    }

    public GangMgr GangMgr
    {
        get
        {
            return _gangMgr;
        }
    }

    public GangBattleMgr GangBattleMgr
    {
        get
        {
            return _gangBattleMgr;
        }
    }

    public FriendMgr FriendMgr
    {
        get
        {
            return _friendMgr;
        }
    }

    /// <summary>
    /// Null for the whole session when a GameSubPackManager instance exists, because InitSystems
    /// then skips creating it.
    /// </summary>
    public AllResourceUpdateManager AllResourceUpdateMgr
    {
        get
        {
            return _allResourceUpdateMgr;
        }
    }

    public ChatMgr ChatMgr
    {
        get
        {
            return _chatMgr;
        }
    }

    public CharacterRankMgr CharacterRankMgr
    {
        get
        {
            return _characterRankMgr;
        }
    }

    public MainSceneMgr MainSceneMgr
    {
        get
        {
            return _mainSceneMgr;
        }
    }

    public HotSpringMgr HotSpringMgr
    {
        get
        {
            return _hotSpringMgr;
        }
    }

    public AssistCharacterMgr AssistCharacterMgr
    {
        get
        {
            return _assistCharacterMgr;
        }
    }

    public SoulResonanceMgr SoulResonanceMgr
    {
        get
        {
            return _soulResonanceMgr;
        }
    }

    public SoulAbilityMgr SoulAbilityMgr
    {
        get
        {
            return _soulAbilityMgr;
        }
    }

    public SoulSkeletonMgr SoulSkeletonMgr
    {
        get
        {
            return _soulSkeletonMgr;
        }
    }

    public SoulPressMgr SoulPressMgr
    {
        get
        {
            return _soulPressMgr;
        }
    }

    public KnifeMgr KnifeMgr
    {
        get
        {
            return _knifeMgr;
        }
    }

    public SkillMgr SkillMgr
    {
        get
        {
            return _skillMgr;
        }
    }

    public GlobalBuffManager BuffMgr
    {
        get
        {
            return _buffMgr;
        }
    }

    public StaticBloodMgr StaticBloodMgr
    {
        get
        {
            return _staticBloodMgr;
        }
    }

    public ExceedGrowthMgr ExceedGrowthMgr
    {
        get
        {
            return _exceedGrowthMgr;
        }
    }

    public SpecialTrainingMgr SpecialTrainingMgr
    {
        get
        {
            return _specialTrainingMgr;
        }
    }

    public ErrorMgr ErrorMgr
    {
        get
        {
            return _errorMgr;
        }
    }

    public EquipmentMgr Equipment
    {
        get
        {
            return _equipment;
        }
    }

    public TipsMgr TipsMgr
    {
        get
        {
            return _tipsMgr;
        }
    }

    public LimitTimeChallengeManager LimitTimeChallengeMgr
    {
        get
        {
            return _limitTimeChallengeMgr;
        }
    }

    public DiscoveryMgr DiscoveryMgr
    {
        get
        {
            return _discoveryMgr;
        }
    }

    public EscortMgr EscortMgr
    {
        get
        {
            return _escortMgr;
        }
    }

    public GirlMgr GirlMgr
    {
        get
        {
            return _girlMgr;
        }
    }

    public CookMgr CookMgr
    {
        get
        {
            return _cookMgr;
        }
    }

    /// <summary>
    /// Start once the game has started, Battle while a battle runs.
    /// </summary>
    public GameState CurGameState
    {
        get
        {
            // Example: after OnGameStart, while _battle.IsInBattle is true this returns Battle,
            // and once the battle ends it returns Start again. Because && short-circuits, _battle
            // is read only when the state is Start.
            if (_curGameState == GameState.Start && _battle.IsInBattle)
            {
                return GameState.Battle;
            }
            return _curGameState;
        }
    }

    public ReactorMgr ReactorMgr
    {
        get
        {
            return _reactorMgr;
        }
    }

    public SelectSoulResonanceMgr SelectSoulResonanceMgr
    {
        get
        {
            return _selectSoulResonanceMgr;
        }
    }

    /// <summary>
    /// Only subscribes here; no system exists until GameInitializer raises GameInitEvent.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The startup logs carry the game version from the first one on.
        HttpLogMgr.Init(gameVersion);
        // The systems read the design tables, so they are made once the game has initialised.
        Singleton<GameInitializer>.Instance.GameInitEvent += InitSystems;
    }

    /// <summary>
    /// Works in two passes: every system is constructed and its field assigned first, and Init runs
    /// afterwards, so during any system's Init the getters here already return every other system.
    /// </summary>
    private void InitSystems()
    {
        _mainPlayer = AddSystem(new MainPlayer());
        _selectCharacterMgr = AddSystem(new SelectCharacterMgr());
        _mission = AddSystem(new MissionMgr());
        _battle = AddSystem(new BattleMgr());
        _battlePrepareMgr = AddSystem(new BattlePrepareMgr());
        _itemMgr = AddSystem(new ItemManager());
        _systemUnLockMgr = AddSystem(new SystemUnlockMgr());
        _vipMgr = AddSystem(new VipMgr());
        _rechargeMgr = AddSystem(new RechargeMgr());
        _rechargeRankMgr = AddSystem(new RechargeRankMgr());
        _monthCardMgr = AddSystem(new MonthCardMgr());
        _growthCardMgr = AddSystem(new GrowthCardMgr());
        _shop = AddSystem(new ShopMgr());
        _lottery = AddSystem(new LotteryMgr());
        _exchange = AddSystem(new ExchangeMgr());
        _millionLuckMgr = AddSystem(new MillionLuckMgr());
        _titleMgr = AddSystem(new TitleMgr());
        _arenaMgr = AddSystem(new ArenaMgr());
        _archiveMgr = AddSystem(new ArchiveMgr());
        _achievementMgr = AddSystem(new AchievementMgr());
        _gangActivityMgr = AddSystem(new GangActivityMgr());
        _topArenaMgr = AddSystem(new TopArenaMgr());
        _butterflyMgr = AddSystem(new ButterflyMgr());
        _warriorsMgr = AddSystem(new WarriorsMgr());
        _worlBossMgr = AddSystem(new WorldBossMgr());
        _trialMgr = AddSystem(new IchigoTrialMgr());
        _destinyMgr = AddSystem(new DestinyMgr());
        _campMgr = AddSystem(new CampMgr());
        _campSpecialMgr = AddSystem(new CampSpecialMgr());
        _baseCampMgr = AddSystem(new BaseCampMgr());
        // List order follows these calls, not the field declarations; for example
        // NewContinueChargeDayMgr and SignMgr are created after BaseCampMgr although their fields
        // are declared earlier.
        _newContinueChargeDayMgr = AddSystem(new NewContinueChargeDayMgr());
        _sign = AddSystem(new SignMgr());
        _exploreMgr = AddSystem(new ExploreMgr());
        _petMgr = AddSystem(new PetMgr());
        _bengYuZhiLiMgr = AddSystem(new BengYuZhiLiMgr());
        _gangMgr = AddSystem(new GangMgr());
        _gangBattleMgr = AddSystem(new GangBattleMgr());
        _friendMgr = AddSystem(new FriendMgr());
        _chatMgr = AddSystem(new ChatMgr());
        _characterRankMgr = AddSystem(new CharacterRankMgr());
        _mainSceneMgr = AddSystem(new MainSceneMgr());
        _hotSpringMgr = AddSystem(new HotSpringMgr());
        _assistCharacterMgr = AddSystem(new AssistCharacterMgr());
        _soulResonanceMgr = AddSystem(new SoulResonanceMgr());
        _soulAbilityMgr = AddSystem(new SoulAbilityMgr());
        _soulSkeletonMgr = AddSystem(new SoulSkeletonMgr());
        _soulPressMgr = AddSystem(new SoulPressMgr());
        _knifeMgr = AddSystem(new KnifeMgr());
        _skillMgr = AddSystem(new SkillMgr());
        _buffMgr = AddSystem(new GlobalBuffManager());
        _staticBloodMgr = AddSystem(new StaticBloodMgr());
        _exceedGrowthMgr = AddSystem(new ExceedGrowthMgr());
        _specialTrainingMgr = AddSystem(new SpecialTrainingMgr());
        _errorMgr = AddSystem(new ErrorMgr());
        _equipment = AddSystem(new EquipmentMgr());
        _tipsMgr = AddSystem(new TipsMgr());
        // The sub-package build's GameSubPackManager runs the in-game update and its reward itself.
        if (Singleton<GameSubPackManager>.Instance == null)
        {
            // When it is skipped, the field stays null and this system receives no lifecycle
            // calls.
            _allResourceUpdateMgr = AddSystem(new AllResourceUpdateManager());
        }
        _limitTimeChallengeMgr = AddSystem(new LimitTimeChallengeManager());
        _discoveryMgr = AddSystem(new DiscoveryMgr());
        _escortMgr = AddSystem(new EscortMgr());
        _cookMgr = AddSystem(new CookMgr());
        _girlMgr = AddSystem(new GirlMgr());
        _reactorMgr = AddSystem(new ReactorMgr());
        _selectSoulResonanceMgr = AddSystem(new SelectSoulResonanceMgr());
        // Init runs in list order, so a system whose Init depends on another system's Init must be
        // added after that system.
        for (int i = 0; i < _systemList.Count; ++i)
        {
            _systemList[i].Init();
        }
        // The channel SDK's connector follows the systems it reports on (role info, pay, login).
        PlatformUtil.Init();
    }

    protected override void OnDestroy()
    {
        GameInitializer gameInitializer = Singleton<GameInitializer>.Instance;
        // The null check covers a GameInitializer instance that is already gone when this object
        // is destroyed.
        if (gameInitializer != null)
        {
            gameInitializer.GameInitEvent -= InitSystems;
        }
        // Destroy runs in creation order, not in reverse. If InitSystems never ran, the list is
        // empty and nothing is destroyed.
        for (int i = 0; i < _systemList.Count; ++i)
        {
            _systemList[i].Destroy();
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Returns its argument typed as T, so one line both registers a system and stores it in its
    /// typed field.
    /// </summary>
    private T AddSystem<T>(T system) where T : GameSystem
    {
        _systemList.Add(system);
        return system;
    }

    public void OnGameLogin(bool isInit, bool isReconnect)
    {
        // isInit goes to every system's OnLogin first, then to GameLoginEvent.
        for (int i = 0; i < _systemList.Count; ++i)
        {
            _systemList[i].OnLogin(isInit);
        }
        if (GameLoginEvent != null)
        {
            GameLoginEvent(isInit);
        }
    }

    public void OnGameStart(bool isInit)
    {
        // The state is set before the loop, so systems that read CurGameState inside OnStart
        // already see Start, or Battle if a battle is running.
        _curGameState = GameState.Start;
        for (int i = 0; i < _systemList.Count; ++i)
        {
            _systemList[i].OnStart(isInit);
        }
        if (GameStartEvent != null)
        {
            GameStartEvent(isInit);
        }
    }

    public void OnGameLogout(bool isReconnect)
    {
        // Reset first, so during OnLogout systems see None even in mid-battle, because the Battle
        // check needs the stored state to be Start.
        _curGameState = GameState.None;
        for (int i = 0; i < _systemList.Count; ++i)
        {
            _systemList[i].OnLogout();
        }
    }

    /// <summary>
    /// Asks to quit: through the channel SDK's exit when there is one, otherwise at once.
    /// </summary>
    public void QuitGame()
    {
        // With the channel SDK enabled, quitting is left to the SDK; this branch does not call
        // OnQuitGame itself.
        if (PlatformUtil.IsEnabled())
        {
            PlatformUtil.QuitGame();
        }
        else
        {
            OnQuitGame();
        }
    }

    public void OnQuitGame()
    {
        // Quits immediately; QuitGame's non-SDK branch comes here.
        Application.Quit();
    }
}
