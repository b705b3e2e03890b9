/*
 * Tracks the player's lottery state and decides whether each draw type may start, whether it is
 * free, paid or blocked. Server messages feed it: info messages reset the free-draw cooldowns and
 * a one-second timer counts them down, limit messages fill per-type daily counts, and reward
 * messages shuffle and reorder the drawn items before notifying listeners. Costs come from lottery
 * config entry 1 in Init and are rescaled whenever a lottery-discount activity changes. Unlock
 * state follows the player's normal-difficulty progress, and the special draw follows a VIP
 * privilege. Init must run before costs are read, or every cost lookup returns a zeroed entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LotteryMgr : GameSystem
{
	/// <summary>
	/// Per-draw-type price and daily-limit record, kept by value in _costInfo, so any change must
	/// be written back into the list.
	/// </summary>
	public struct LotteryCostInfo
	{
		public LotteryType type;

		public int originalCost;

		public int cost;

		/// <summary>
		/// Discount in units where 10000 means full price; cost is originalCost scaled by discount
		/// / 10000.
		/// </summary>
		public int discount;

		/// <summary>
		/// Zero means no daily limit; only Soul, TenSoul and Special ever receive a limit from the
		/// server.
		/// </summary>
		public int dayLimitTimes;

		public int todayTime;
	}

	public enum RewardType
	{
		Normal = 0,
		Special = 1
	}

	private List<LotteryRewardItem> _rewardItems = new List<LotteryRewardItem>();

	/// <summary>
	/// Holds one entry per lottery type, filled once by Init and looked up by a linear search on
	/// type.
	/// </summary>
	private List<LotteryCostInfo> _costInfo = new List<LotteryCostInfo>();

	/// <summary>
	/// Full-price discount value; the code writes the same value as the literal 10000.
	/// </summary>
	public const int BASE_DISOUNT = 10000;

	private LotteryInfo _lotteryInfo;

	private float _nextGoldCD;

	/// <summary>
	/// Absolute deadline in TimeManager.SystemTime units; remaining cooldowns are recomputed from
	/// it each tick.
	/// </summary>
	private float _nextGoldTime;

	private float _nextSoulCD;

	private float _nextSoulTime;

	private TimerEvent _timerEvent;

	private bool _isCanFreeLottery;

	private bool _isLotteryOpen;

	/// <summary>
	/// Type of the last draw request sent, set only when StartLottery actually sends a message.
	/// </summary>
	private LotteryType _lastType;

	private bool _goldSpecialRewardStatus;

	public event Callback OnLotteryInfoChanged;

	public event Callback<float> OnGoldCDChanged;

	public event Callback<float> OnSoulCDChanged;

	public event Callback OnCanFreeLotteryEvent;

	public event Callback OnLotteryRewardEvent;

	public event Callback OnGoldSpecialRewardChangeEvent;

	public event Callback<LotteryType> OnLotteryDiscountChangeEvent;

	public event Callback LimitTimesInfoChangedEvent;

	public LotteryType LastType
	{
		get
		{
			return _lastType;
		}
	}

	public int GoldCost
	{
		get
		{
			return GetCostInfo(LotteryType.Gold).cost;
		}
	}

	public int GoldTenCost
	{
		get
		{
			return GetCostInfo(LotteryType.TenGold).cost;
		}
	}

	public int SoulCost
	{
		get
		{
			return GetCostInfo(LotteryType.Soul).cost;
		}
	}

	public int SoulTenCost
	{
		get
		{
			return GetCostInfo(LotteryType.TenSoul).cost;
		}
	}

	public int SpecialCost
	{
		get
		{
			return GetCostInfo(LotteryType.Special).cost;
		}
	}

	public int GoldTenDiscountNum
	{
		get
		{
			return GetCostInfo(LotteryType.TenGold).discount;
		}
	}

	public int SoulTenDiscountNum
	{
		get
		{
			return GetCostInfo(LotteryType.TenSoul).discount;
		}
	}

	public bool IsCanFreeLottery
	{
		get
		{
			return _isCanFreeLottery;
		}
		// Raises OnCanFreeLotteryEvent only when the value actually changes, so repeated
		// re-evaluation is quiet.
		private set
		{
			if (_isCanFreeLottery != value)
			{
				_isCanFreeLottery = value;
				if (this.OnCanFreeLotteryEvent != null)
				{
					this.OnCanFreeLotteryEvent();
				}
			}
		}
	}

	public List<LotteryRewardItem> RewardItems
	{
		get
		{
			return _rewardItems;
		}
	}

	public bool IsLotteryOpen
	{
		get
		{
			return _isLotteryOpen;
		}
	}

	public bool GoldSpecialRewardStatus
	{
		get
		{
			return _goldSpecialRewardStatus;
		}
	}

	/// <summary>
	/// Network handlers are attached at construction, while game-manager events are attached later
	/// in Init.
	/// </summary>
	public LotteryMgr()
	{
		Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
		protocol.OnResLotteryInfoMessage += ResLotteryInfoMessage;
		protocol.OnResLotteryLimitInfoMessage += ResLotteryLimitInfo;
		protocol.OnResLotteryRewardMessage += ResLotteryReward;
	}

	public override void Destroy()
	{
		// Each singleton is checked before unsubscribing, since either may already be gone when
		// this system is destroyed.
		UnityNetWork instance = Singleton<UnityNetWork>.Instance;
		if (instance != null)
		{
			Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
			protocol.OnResLotteryInfoMessage -= ResLotteryInfoMessage;
			protocol.OnResLotteryLimitInfoMessage -= ResLotteryLimitInfo;
			protocol.OnResLotteryRewardMessage -= ResLotteryReward;
		}
		GameManager instance2 = Singleton<GameManager>.Instance;
		if (instance2 != null)
		{
			instance2.Mission.OnLevelRecordChangedEvent -= OnUpdateLevelRecord;
			instance2.VipMgr.OnVipPrivilegeChangeEvent -= OnVipPrivilegeChange;
			instance2.CampMgr.OnActivitiesChangeEvent -= OnActivitiesChange;
			instance2.CampMgr.OnActivityChangeEvent -= OnActivityChange;
		}
		if (_timerEvent != null)
		{
			_timerEvent.Cancel();
			_timerEvent = null;
		}
	}

	public override void Init()
	{
		GameManager instance = Singleton<GameManager>.Instance;
		instance.Mission.OnLevelRecordChangedEvent += OnUpdateLevelRecord;
		instance.VipMgr.OnVipPrivilegeChangeEvent += OnVipPrivilegeChange;
		instance.CampMgr.OnActivitiesChangeEvent += OnActivitiesChange;
		instance.CampMgr.OnActivityChangeEvent += OnActivityChange;
		// All costs come from lottery config entry 1, the same entry GetLotterySetting returns.
		LotterySetting configById = Singleton<ConfigManager>.Instance.Lottery.GetConfigById(1);
		// Filling only an empty list keeps repeated Init calls from adding duplicate entries per
		// type.
		if (_costInfo.Count == 0)
		{
			LotteryCostInfo item = new LotteryCostInfo
			{
				type = LotteryType.Gold,
				originalCost = configById.CopperBoxMoneyCost,
				cost = configById.CopperBoxMoneyCost,
				discount = 10000
			};
			_costInfo.Add(item);
			item = new LotteryCostInfo
			{
				type = LotteryType.TenGold,
				originalCost = configById.CopperBoxTenTimesCost,
				cost = configById.CopperBoxTenTimesCost,
				discount = 10000
			};
			_costInfo.Add(item);
			item = new LotteryCostInfo
			{
				type = LotteryType.Soul,
				originalCost = configById.SilverBoxSoulCost.count,
				cost = configById.SilverBoxSoulCost.count,
				discount = 10000
			};
			_costInfo.Add(item);
			item = new LotteryCostInfo
			{
				type = LotteryType.TenSoul,
				originalCost = configById.SilverBoxTenTimesCost.count,
				cost = configById.SilverBoxTenTimesCost.count,
				discount = 10000
			};
			_costInfo.Add(item);
			item = new LotteryCostInfo
			{
				type = LotteryType.Special,
				originalCost = configById.GoldBoxSoulCost.count,
				cost = configById.GoldBoxSoulCost.count,
				discount = 10000
			};
			_costInfo.Add(item);
		}
	}

	/// <summary>
	/// On initial start the unlock flag is cleared and re-derived from level progress; the VIP
	/// status is refreshed without raising its change event.
	/// </summary>
	public override void OnStart(bool isInit)
	{
		if (isInit)
		{
			_isLotteryOpen = false;
			OnUpdateLevelRecord();
			UpdateGoldSpecialStatus();
		}
	}

	private void ResLotteryReward(Message msg)
	{
		ResLotteryRewardMessage resLotteryRewardMessage = msg as ResLotteryRewardMessage;
		// The list is replaced wholesale; on an empty list the warning is logged and no reward
		// event fires.
		_rewardItems = resLotteryRewardMessage.GetRewardList();
		if (_rewardItems.Count == 0)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning("ResLotteryRewardMessage lottery RewardList is empty!");
			}
			return;
		}
		int count = _rewardItems.Count;
		// Fisher-Yates shuffle: Random.Range with int bounds excludes count, so index stays within
		// i..count-1.
		for (int i = 0; i < count; i++)
		{
			int index = UnityEngine.Random.Range(i, count);
			LotteryRewardItem item = _rewardItems[index];
			_rewardItems[index] = _rewardItems[i];
			_rewardItems[i] = item;
		}
		CharacterConfigs character = Singleton<ConfigManager>.Instance.Character;
		LotteryRewardItem lotteryRewardItem = null;
		// For items that are soul pieces, any later item with the same id and a larger count is
		// swapped into slot j, so slot j ends with the largest count of that id among the
		// remaining items.
		for (int j = 0; j < count; j++)
		{
			if (j >= count - 1 || character.GetSoulPieceCharacterId(_rewardItems[j].ItemId) == 0)
			{
				continue;
			}
			for (int k = j + 1; k < count; k++)
			{
				// Reread each iteration so that after a swap the comparison uses the new, larger
				// item at j.
				lotteryRewardItem = _rewardItems[j];
				LotteryRewardItem lotteryRewardItem2 = _rewardItems[k];
				if (lotteryRewardItem2.ItemId == lotteryRewardItem.ItemId && lotteryRewardItem2.ItemCount > lotteryRewardItem.ItemCount)
				{
					_rewardItems[j] = lotteryRewardItem2;
					_rewardItems[k] = lotteryRewardItem;
				}
			}
		}
		if (this.OnLotteryRewardEvent != null)
		{
			this.OnLotteryRewardEvent();
		}
	}

	/// <summary>
	/// Unlocking is one-way: once the last normal-difficulty level id reaches NeedLevel, later
	/// record changes are ignored.
	/// </summary>
	private void OnUpdateLevelRecord()
	{
		if (!_isLotteryOpen)
		{
			LotterySetting lotterySetting = GetLotterySetting();
			GameManager instance = Singleton<GameManager>.Instance;
			int lastLevelDifficultId = instance.Mission.GetLastLevelDifficultId(LevelDifficulty.Normal);
			if (lastLevelDifficultId >= lotterySetting.NeedLevel)
			{
				_isLotteryOpen = true;
				instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Lottery, true, 0);
			}
		}
	}

	/// <summary>
	/// True only for items of ItemType 1 whose lottery character config exists and whose Discount
	/// value is at most count.
	/// </summary>
	public static bool IsEnoughSoulPieces(int itemId, int count)
	{
		ConfigManager instance = Singleton<ConfigManager>.Instance;
		ItemConfig configById = instance.Item.GetConfigById(itemId);
		if (configById.ItemType != 1)
		{
			return false;
		}
		LotteryCharacterConfig configBySoulPiece = instance.LotteryCharacterConfig.GetConfigBySoulPiece(itemId);
		if (configBySoulPiece == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning(string.Format("Failed to find lotter character config by soul piece id {0}!", itemId));
			}
			return false;
		}
		return count >= configBySoulPiece.Discount;
	}

	public int FreeCount
	{
		get
		{
			return _lotteryInfo.ALeftCount;
		}
	}

	public float NextGoldCD
	{
		get
		{
			return _nextGoldCD;
		}
	}

	public float NextSoulCD
	{
		get
		{
			return _nextSoulCD;
		}
	}

	public LotteryInfo LotteryInfo
	{
		get
		{
			return _lotteryInfo;
		}
		// Setting new info cancels any running countdown and converts the relative cooldowns into
		// absolute deadlines before starting a fresh one.
		set
		{
			_lotteryInfo = value;
			_nextGoldCD = _lotteryInfo.ACdTime;
			_nextSoulCD = _lotteryInfo.BCdTime;
			if (_timerEvent != null)
			{
				_timerEvent.Cancel();
				_timerEvent = null;
			}
			if (_nextGoldCD > 0f || _nextSoulCD > 0f)
			{
				float systemTime = Singleton<TimeManager>.Instance.SystemTime;
				_nextGoldTime = _nextGoldCD + systemTime;
				_nextSoulTime = _nextSoulCD + systemTime;
				// Fires immediately and then every second on unscaled time, so pausing or time
				// scaling does not stall the countdown.
				_timerEvent = Singleton<TimerEventMgr>.Instance.Add(0f, UpdateCDTime, 0, 1f, TimeType.Unscaled);
			}
			OnCanFreeLottery();
		}
	}

	/// <summary>
	/// Recomputing from deadlines instead of subtracting one per tick keeps the countdown right
	/// even if ticks arrive late.
	/// </summary>
	private void UpdateCDTime()
	{
		float systemTime = Singleton<TimeManager>.Instance.SystemTime;
		if (_nextGoldCD > 0f)
		{
			_nextGoldCD = Mathf.Max(0f, _nextGoldTime - systemTime);
			if (this.OnGoldCDChanged != null)
			{
				this.OnGoldCDChanged(_nextGoldCD);
			}
		}
		if (_nextSoulCD > 0f)
		{
			_nextSoulCD = Mathf.Max(0f, _nextSoulTime - systemTime);
			if (this.OnSoulCDChanged != null)
			{
				this.OnSoulCDChanged(_nextSoulCD);
			}
		}
		// The timer stops once both cooldowns reach zero; a new LotteryInfo is needed to start it
		// again.
		if (_nextGoldCD == 0f && _nextSoulCD == 0f)
		{
			_timerEvent.Cancel();
			_timerEvent = null;
		}
		if ((_nextGoldCD <= 0f && _lotteryInfo.ALeftCount > 0) || _nextSoulCD <= 0f)
		{
			OnCanFreeLottery();
		}
	}

	public static LotterySetting GetLotterySetting()
	{
		return Singleton<ConfigManager>.Instance.Lottery.GetConfigById(1);
	}

	/// <summary>
	/// Free is possible when gold is off cooldown with free uses left, or soul is off cooldown. The
	/// else branch is the exact complement, so the flag is always set one way or the other.
	/// </summary>
	private void OnCanFreeLottery()
	{
		if ((_nextGoldCD <= 0f && _lotteryInfo.ALeftCount > 0) || _nextSoulCD <= 0f)
		{
			IsCanFreeLottery = true;
		}
		else if ((_nextGoldCD > 0f || _lotteryInfo.ALeftCount <= 0) && _nextSoulCD > 0f)
		{
			IsCanFreeLottery = false;
		}
	}

	private void OnVipPrivilegeChange()
	{
		if (UpdateGoldSpecialStatus() && this.OnGoldSpecialRewardChangeEvent != null)
		{
			this.OnGoldSpecialRewardChangeEvent();
		}
	}

	/// <summary>
	/// Returns whether the privilege state changed, letting callers raise an event only on a real
	/// transition.
	/// </summary>
	private bool UpdateGoldSpecialStatus()
	{
		bool goldSpecialRewardStatus = _goldSpecialRewardStatus;
		PrivilegeInfo vipInfo = Singleton<GameManager>.Instance.VipMgr.GetVipInfo(PrivilegeID.LotterySpecial);
		_goldSpecialRewardStatus = vipInfo.IsFunctionOpen();
		return goldSpecialRewardStatus != _goldSpecialRewardStatus;
	}

	private void OnActivitiesChange()
	{
		UpdateCostInfo();
	}

	private void OnActivityChange(CampType type)
	{
		if (type == CampType.LotteryDiscount)
		{
			UpdateCostInfo();
		}
	}

	/// <summary>
	/// Example: originalCost 300 with activity parameter 8000 gives cost round(300 * 8000 * 0.0001)
	/// = 240. A parameter of -1 means no discount is active and restores 10000, full price.
	/// </summary>
	private void UpdateCostInfo()
	{
		for (int i = 0; i < _costInfo.Count; i++)
		{
			LotteryCostInfo lotteryCostInfo = _costInfo[i];
			int num = 10000;
			int openedSystemParam = Singleton<GameManager>.Instance.CampMgr.GetOpenedSystemParam(CampType.LotteryDiscount, (int)lotteryCostInfo.type);
			if (openedSystemParam != -1)
			{
				num = openedSystemParam;
			}
			// Only changed entries are rewritten and announced, one discount event per affected
			// type.
			if (num != lotteryCostInfo.discount)
			{
				lotteryCostInfo.discount = num;
				lotteryCostInfo.cost = MathUtil.RoundToInt(lotteryCostInfo.originalCost * num * 0.0001f);
				_costInfo[i] = lotteryCostInfo;
				if (this.OnLotteryDiscountChangeEvent != null)
				{
					this.OnLotteryDiscountChangeEvent(lotteryCostInfo.type);
				}
			}
		}
	}

	/// <summary>
	/// An unknown type yields a zeroed entry, so the cost properties would report 0.
	/// </summary>
	public LotteryCostInfo GetCostInfo(LotteryType type)
	{
		for (int i = 0; i < _costInfo.Count; i++)
		{
			LotteryCostInfo result = _costInfo[i];
			if (result.type == type)
			{
				return result;
			}
		}
		if (Global.DEBUG)
		{
			Debug.LogWarning(string.Format("Can't find costInfo lotteryType:{0}", type));
		}
		return default(LotteryCostInfo);
	}

	/// <summary>
	/// Checks run in order: unlocked, daily limit, then type-specific currency. Any type other than
	/// the four named ones falls through to the special-draw checks.
	/// </summary>
	public StartLotteryResult CanStartLottery(LotteryType type)
	{
		if (!_isLotteryOpen)
		{
			return StartLotteryResult.NotOpen;
		}
		if (IsReachTodayLimitTimes(type))
		{
			return StartLotteryResult.TodayTimesLimit;
		}
		PlayerBaseInfo playerInfo = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo;
		int gold = playerInfo.Gold;
		if (type == LotteryType.Gold)
		{
			// A gold draw is free only when its cooldown is over and free uses remain; otherwise
			// gold is needed.
			if (NextGoldCD <= 0f && FreeCount > 0)
			{
				return StartLotteryResult.Free;
			}
			return (gold >= GoldCost) ? StartLotteryResult.Success : StartLotteryResult.NotGold;
		}
		if (type == LotteryType.TenGold)
		{
			return (gold >= GoldTenCost) ? StartLotteryResult.Success : StartLotteryResult.NotGold;
		}
		if (type == LotteryType.Soul)
		{
			// A single soul draw off cooldown is free regardless of item 5121's count.
			if (NextSoulCD <= 0f)
			{
				return StartLotteryResult.Free;
			}
			int num = 0;
			ItemInfo itemInfo = Singleton<GameManager>.Instance.ItemMgr.GetItemInfo(5121);
			if (itemInfo != null && itemInfo.ItemCount > 0)
			{
				num = itemInfo.ItemCount;
			}
			return (num >= SoulCost) ? StartLotteryResult.Success : StartLotteryResult.NotSoul;
		}
		if (type == LotteryType.TenSoul)
		{
			int num2 = 0;
			ItemInfo itemInfo2 = Singleton<GameManager>.Instance.ItemMgr.GetItemInfo(5121);
			if (itemInfo2 != null && itemInfo2.ItemCount > 0)
			{
				num2 = itemInfo2.ItemCount;
			}
			return (num2 >= SoulTenCost) ? StartLotteryResult.Success : StartLotteryResult.NotSoul;
		}
		// The special draw requires the VIP privilege and is paid from item 5122; a shortfall
		// reports NotSoul like the soul draws.
		if (!_goldSpecialRewardStatus)
		{
			return StartLotteryResult.SpecialNotOpen;
		}
		int num3 = 0;
		ItemInfo itemInfo3 = Singleton<GameManager>.Instance.ItemMgr.GetItemInfo(5122);
		if (itemInfo3 != null && itemInfo3.ItemCount > 0)
		{
			num3 = itemInfo3.ItemCount;
		}
		return (num3 >= SpecialCost) ? StartLotteryResult.Success : StartLotteryResult.NotSoul;
	}

	public StartLotteryResult StartLottery(LotteryType type)
	{
		StartLotteryResult startLotteryResult = CanStartLottery(type);
		if (startLotteryResult == StartLotteryResult.Success || startLotteryResult == StartLotteryResult.Free)
		{
			_lastType = type;
			ReqStartLotteryMessage reqStartLotteryMessage = new ReqStartLotteryMessage();
			reqStartLotteryMessage.Type = (int)type;
			// IsFree is 1 for a Free result and 0 for a paid Success.
			reqStartLotteryMessage.IsFree = ((startLotteryResult != StartLotteryResult.Success) ? 1 : 0);
			Singleton<UnityNetWork>.Instance.SendMessage(reqStartLotteryMessage, false);
		}
		return startLotteryResult;
	}

	public void ResLotteryInfoMessage(Message msg)
	{
		ResLotteryInfoMessage resLotteryInfoMessage = msg as ResLotteryInfoMessage;
		// Assigning through the property restarts the cooldown timer and re-evaluates free-draw
		// availability before listeners are told.
		LotteryInfo = resLotteryInfoMessage.LotteryInfo;
		if (Global.DEBUG && LastType == LotteryType.Soul)
		{
			UnityEngine.Debug.Log($"已经抽：{LotteryInfo.BLotteryCount}次 ");
		}
		if (this.OnLotteryInfoChanged != null)
		{
			this.OnLotteryInfoChanged();
		}
	}

	/// <summary>
	/// Only the three soul-paid types receive limits; gold entries keep dayLimitTimes 0 and are
	/// never limited.
	/// </summary>
	private void ResLotteryLimitInfo(Message msg)
	{
		ResLotteryLimitInfoMessage resLotteryLimitInfoMessage = msg as ResLotteryLimitInfoMessage;
		UpdateLimtiInfo(LotteryType.Soul, resLotteryLimitInfoMessage.OneSoulLimit, resLotteryLimitInfoMessage.TodayOneSoulTime);
		UpdateLimtiInfo(LotteryType.TenSoul, resLotteryLimitInfoMessage.TenSoulLimit, resLotteryLimitInfoMessage.TodayTenSoulTimes);
		UpdateLimtiInfo(LotteryType.Special, resLotteryLimitInfoMessage.SpecialSoulLimit, resLotteryLimitInfoMessage.TodaySpecialSoulTimes);
		string message = $"ResLotteryLimitInfoMessage,OneSoulLimit:{resLotteryLimitInfoMessage.OneSoulLimit} TodayOneSoulTime:{resLotteryLimitInfoMessage.TodayOneSoulTime} TenSoulLimit:{resLotteryLimitInfoMessage.TenSoulLimit} TodayTenSoulTimes:{resLotteryLimitInfoMessage.TodayTenSoulTimes} SpecialSoulLimit:{resLotteryLimitInfoMessage.SpecialSoulLimit} TodaySpecialSoulTimes:{resLotteryLimitInfoMessage.TodaySpecialSoulTimes}";
		if (Global.LOG)
		{
			Debug.Log(message);
		}
		if (this.LimitTimesInfoChangedEvent != null)
		{
			this.LimitTimesInfoChangedEvent();
		}
	}

	/// <summary>
	/// Updates the first entry of the given type; if none exists nothing happens.
	/// </summary>
	private void UpdateLimtiInfo(LotteryType type, int dayLimitTimes, int todayTime)
	{
		for (int i = 0; i < _costInfo.Count; i++)
		{
			LotteryCostInfo value = _costInfo[i];
			if (value.type == type)
			{
				value.dayLimitTimes = dayLimitTimes;
				value.todayTime = todayTime;
				_costInfo[i] = value;
				break;
			}
		}
	}

	/// <summary>
	/// A limit of 0 disables the check; otherwise a type is blocked once todayTime reaches
	/// dayLimitTimes, e.g. 5 of 5.
	/// </summary>
	private bool IsReachTodayLimitTimes(LotteryType type)
	{
		LotteryCostInfo lotteryCostInfo = GetLotteryCostInfo(type);
		if (lotteryCostInfo.dayLimitTimes == 0)
		{
			return false;
		}
		return lotteryCostInfo.todayTime >= lotteryCostInfo.dayLimitTimes;
	}

	/// <summary>
	/// Same search as GetCostInfo, returning a zeroed entry for an unknown type, whose 0 limit
	/// reads as unlimited.
	/// </summary>
	public LotteryCostInfo GetLotteryCostInfo(LotteryType type)
	{
		for (int i = 0; i < _costInfo.Count; i++)
		{
			LotteryCostInfo result = _costInfo[i];
			if (result.type == type)
			{
				return result;
			}
		}
		if (Global.DEBUG)
		{
			Debug.LogWarning(string.Format("Can't find LotteryType:{0}", type));
		}
		return default(LotteryCostInfo);
	}
}
