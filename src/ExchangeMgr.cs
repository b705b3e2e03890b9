/// <summary>
/// Soul to gold or energy exchange. The n-th exchange of a day costs the soul of ExchangeConfig
/// row n; ExchangeSetting 1 holds the gains, the daily times and the required level.
/// </summary>
public class ExchangeMgr : GameSystem
{
    private int _goldTimes;

    private int _powerTimes;

    public event Callback OnExchangeInfoChange;

    public ExchangeMgr()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResExchangeInfoMessage += ResExchangeInfo;
    }

    public override void Destroy()
    {
        UnityNetWork instance = Singleton<UnityNetWork>.Instance;
        if (instance != null)
        {
            instance.Protocol.OnResExchangeInfoMessage -= ResExchangeInfo;
        }
    }

    public override void OnLogout()
    {
        _goldTimes = 0;
        _powerTimes = 0;
    }

    private static ExchangeSetting GetExchangeSetting()
    {
        return Singleton<ConfigManager>.Instance.ExchangeSetting.GetConfigById(1);
    }

    /// <summary>
    /// Exchanges made today.
    /// </summary>
    public int GetExchangeTimes(ExchangeType type)
    {
        return type == ExchangeType.ExchangeGold ? _goldTimes : _powerTimes;
    }

    /// <summary>
    /// The highest exchange count the config table has a row for.
    /// </summary>
    private static int GetMaxConfigCount()
    {
        int max = 0;
        foreach (int count in Singleton<ConfigManager>.Instance.ExchangeConfig.Configs.Keys)
        {
            if (count > max)
            {
                max = count;
            }
        }
        return max;
    }

    /// <summary>
    /// Row of the next exchange; past the end of the table the last row stays in force.
    /// </summary>
    private ExchangeConfig GetNextExchangeConfig(ExchangeType type)
    {
        int count = GetExchangeTimes(type) + 1;
        int max = GetMaxConfigCount();
        if (count > max)
        {
            count = max;
        }
        return Singleton<ConfigManager>.Instance.ExchangeConfig.GetConfigById(count);
    }

    /// <summary>
    /// What the next exchange gives: a fixed energy amount, or gold of MoneyBase plus
    /// PlayerLevelRatio per player level, times the row's AddMoneyRatio (10000 = 1x).
    /// </summary>
    public int GetExchangeNum(ExchangeType type)
    {
        ExchangeSetting setting = GetExchangeSetting();
        if (type == ExchangeType.ExchangePower)
        {
            return setting.AddEnergy;
        }
        int playerLevel = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerLevel;
        int baseMoney = setting.MoneyBase + setting.PlayerLevelRatio * playerLevel;
        ExchangeConfig config = GetNextExchangeConfig(ExchangeType.ExchangeGold);
        return MathUtil.RoundToInt(baseMoney * config.AddMoneyRatio * 0.0001f);
    }

    public int GetExchangeNeedSoul(ExchangeType type)
    {
        ExchangeConfig config = GetNextExchangeConfig(type);
        return type == ExchangeType.ExchangeGold ? config.AddMoneyNeedSoul : config.AddEnergyNeedSoul;
    }

    public int GetLeftExchangeTimes(ExchangeType type)
    {
        ExchangeSetting setting = GetExchangeSetting();
        int maxTimes = type == ExchangeType.ExchangeGold ? setting.AddMoneyTimes : setting.AddEnergyTimes;
        int left = maxTimes - GetExchangeTimes(type);
        return left > 0 ? left : 0;
    }

    /// <summary>
    /// True once today's exchanges reach the last row of the config table, so no more can ever
    /// be granted today.
    /// </summary>
    public static bool IsExceedMaxExchangeCount(ExchangeType type)
    {
        return Singleton<GameManager>.Instance.Exchange.GetExchangeTimes(type) >= GetMaxConfigCount();
    }

    public static bool IsMeetRequiredLevel()
    {
        return Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerLevel >= GetExchangeSetting().ExchangeNeedLevel;
    }

    public ExchangeStatus ReqExchangeMsg(ExchangeType type)
    {
        if (!IsMeetRequiredLevel())
        {
            return ExchangeStatus.LevelNotRequire;
        }
        if (GetLeftExchangeTimes(type) <= 0)
        {
            return ExchangeStatus.TimesNotEnough;
        }
        if (Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul < GetExchangeNeedSoul(type))
        {
            return ExchangeStatus.SoulNotEnough;
        }
        ReqExchangeMessage msg = new ReqExchangeMessage();
        msg.Type = (int)type;
        Singleton<UnityNetWork>.Instance.SendMessage(msg, false);
        return ExchangeStatus.Success;
    }

    private void ResExchangeInfo(Message msg)
    {
        ResExchangeInfoMessage resExchangeInfoMessage = msg as ResExchangeInfoMessage;
        _goldTimes = resExchangeInfoMessage.GoldTimes;
        _powerTimes = resExchangeInfoMessage.PowerTimes;
        if (OnExchangeInfoChange != null)
        {
            OnExchangeInfoChange();
        }
    }
}
