/*
 * Drives the lottery screen. Awake binds the labels, buttons and effects assigned in the Inspector
 * and subscribes to the lottery manager, player attribute changes and item changes, and the panel
 * redraws costs, free counts, cooldowns and discount badges from LotteryMgr state. Button clicks
 * go through CanStartLottery or StartLottery and lead to a confirmation dialog, a buy tip or an
 * alert, depending on the result. A reward event either opens the reward panel at once or plays an
 * effect and opens it when a timer fires. Cooldown listeners are attached only while the panel is
 * open, and two flags track them.
 */
using UnityEngine;
using System;
using System.Text;
using ProtoBuf;

public class LotteryPanel : MonoBehaviour
{
	public UILabel labGoldCountReward; //奖励抽奖倒数
	public UILabel labGoldFreeCount; //免费次数
	public UILabel labGoldCost; //金币花费
	public UILabel labGoldCostTen;
	/// <summary>
	/// Shown when GoldTenDiscountNum equals 10000. goldTenDiscountObj and its label are shown for
	/// any other value.
	/// </summary>
	public GameObject goldTenPreferentialObj;//免费十次倒数
	public GameObject goldTenDiscountObj;
	public UILabel labGoldTenDiscount;

	public UILabel labSoulCountReward; //奖励抽奖倒数
	public UILabel labSoulFreeTime; //免费次数
	public UILabel labSoulCost; //银币花费
	public UILabel labSoulCostTen;
	/// <summary>
	/// Toggled against soulTenDiscountObj by SoulTenDiscountNum, with the same 10000 rule as the
	/// gold side.
	/// </summary>
	public GameObject soulTenPreferentialObj;//免费十次倒数
	public GameObject soulTenDiscountObj;
	public UILabel labSoulTenDiscount;

	public UILabel labSpecialCost;

	public UIButton btnGold;
	public UIButton btnGoldTen;
	public UIButton btnSoul;
	public UIButton btnSoulTen;
	public UIButton btnSpecial;

	/// <summary>
	/// The first/other sprite pairs follow LotteryInfo.BFirstTime and SilverTenFirst. A value of 1
	/// shows the first sprite and 0 shows the other; any other value hides both.
	/// </summary>
	public GameObject firstSoulOneSpr;
	public GameObject otherSoulOneSpr;
	public GameObject firstSoulTenSpr;
	public GameObject otherSoulTenSpr;

	/// <summary>
	/// Delays handed to TimerEventMgr in unscaled time. Each one runs from the start of its effect
	/// until the reward panel opens.
	/// </summary>
	public float btnSoulEffectTime;
	public float btnSoulTenEffectTime;
	public float btnSpecialEffectTime;

	public OneTimeEffect soulEffect;
	public OneTimeEffect soulTenEffect;
	public OneTimeEffect specialEffect;

	/// <summary>
	/// The pending effect-to-reward timer, or null when none is running. ShowRewardPanel clears it
	/// and ShowRewardEffect cancels it.
	/// </summary>
	private TimerEvent _effectTimer;

	public PortraitController goldSpecCharacterPortrait;
	public GameObject goldSpecCharacter;
	public UIGrid uiGrid;

	/// <summary>
	/// Re-initialized with LotteryType.Soul, TenSoul and Special whenever the panel opens or the
	/// limit times change.
	/// </summary>
	public LotteryLimitInfo oneSoul;
	public LotteryLimitInfo tenSoul;
	public LotteryLimitInfo specialSoul;

	private OpenClosePanel _openClosePanel;

	/// <summary>
	/// Let UnsubscribeCDTimeEvent remove only the handlers that SubscribeCDTimeEvent added.
	/// </summary>
	private bool _isRegistGoldTime = false;
	private bool _isRegistSoulTime = false;

	private void Awake()
	{
		// If any binding is missing, the panel logs an error only in debug builds and returns
		// before anything is subscribed, so no button or event will drive it.
		if( labGoldCountReward == null || labGoldFreeCount == null || labGoldCost == null || labGoldCostTen == null
			|| labSoulCountReward == null || labSoulFreeTime == null || labSoulCost == null || labSoulCostTen == null
			|| labSpecialCost == null
			|| btnGold == null || btnGoldTen == null || btnSoul == null || btnSoulTen == null || btnSpecial == null
			|| goldSpecCharacterPortrait == null || firstSoulTenSpr == null || firstSoulOneSpr == null || otherSoulOneSpr == null
			|| otherSoulTenSpr == null || goldSpecCharacter == null || goldTenDiscountObj == null || goldTenPreferentialObj == null
			|| labGoldTenDiscount == null || soulTenDiscountObj == null || soulTenPreferentialObj == null || labSoulTenDiscount == null
			|| oneSoul == null || tenSoul == null || specialSoul == null
			)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("LotteryPanel bind error");
			}
			return ;
		}

		// The OpenClosePanel must sit on the same GameObject. Its open-start event triggers the
		// full refresh in OnPanelStartOpen.
		_openClosePanel = GetComponent<OpenClosePanel>();
		_openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
		_openClosePanel.OnCloseStartEvent += OnCloseStart;

		EventDelegate.Add(btnGold.onClick, OnBuyByGold);
		EventDelegate.Add(btnGoldTen.onClick, OnBuyTenByGold);
		EventDelegate.Add(btnSoul.onClick, OnBuyBySoul);
		EventDelegate.Add(btnSoulTen.onClick, OnBuyTenBySoul);
		EventDelegate.Add(btnSpecial.onClick, OnBuySpecial);

		// These subscriptions last for the component's lifetime, whether or not the panel is open.
		// Several handlers below therefore check IsOpened themselves.
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		lotteryMgr.OnLotteryInfoChanged += UpdatePanel;
		lotteryMgr.OnLotteryRewardEvent += OnLotteryReward;
		lotteryMgr.OnGoldSpecialRewardChangeEvent += OnGoldSpecialRewardChange;
		lotteryMgr.OnLotteryDiscountChangeEvent += OnLotteryDiscountChange;
		lotteryMgr.LimitTimesInfoChangedEvent += OnLimitTimesInfoChanged;

		GameManager gameMgr = GameManager.Instance;
		gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += PlayerAttributeChanged;

		ItemManager iteMgr = gameMgr.ItemMgr;
		iteMgr.OnItemInfoChangedEvent += LotteryTickChanged;
	}

	private void Start()
	{
		// The special cost text is set only here. The two ten-draw texts are rewritten by
		// UpdateTenGoldCost and UpdateTenSoulCost when a discount changes.
		labGoldCostTen.text = string.Format(LanUtil.GetLanStr(2004), GameManager.Instance.Lottery.GoldTenCost);
		labSoulCostTen.text = string.Format(LanUtil.GetLanStr(2004), GameManager.Instance.Lottery.SoulTenCost);
		labSpecialCost.text = string.Format(LanUtil.GetLanStr(2004), GameManager.Instance.Lottery.SpecialCost);
		SetGoldCharacterStatus();
	}

	private void SetGoldSpecCharacterPortrait()
	{
		ConfigManager configMgr = ConfigManager.Instance;
		// Uses lottery setting id 1, as UpdateGoldCost does. If no character config matches
		// GoldBoxSpecialCharacter, the portrait is left as it was.
		LotterySetting setting = configMgr.Lottery.GetConfigById(1);
		CharacterConfig characterConfig = configMgr.Character.GetConfigById(setting.GoldBoxSpecialCharacter);
		if (characterConfig != null)
		{
			goldSpecCharacterPortrait.SetPortrait(PortraitController.ResourceConfigType.CharacterResourceConfig, ResourceConfig.ResourceType.None, characterConfig.ResourceId, 0);
		}
	}


	private void OnDestroy()
	{
		if (_openClosePanel != null)
		{
			_openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
		}

		// GameManager may already be gone at teardown. In that case only the open-start handler is
		// removed.
		GameManager gameMgr = GameManager.Instance;
		if(gameMgr != null)
		{
			LotteryMgr lotteryMgr = gameMgr.Lottery;
			lotteryMgr.OnLotteryInfoChanged -= UpdatePanel;
			lotteryMgr.OnLotteryRewardEvent -= OnLotteryReward;
			lotteryMgr.OnGoldSpecialRewardChangeEvent -= OnGoldSpecialRewardChange;
			lotteryMgr.OnLotteryDiscountChangeEvent -= OnLotteryDiscountChange;
			lotteryMgr.LimitTimesInfoChangedEvent -= OnLimitTimesInfoChanged;
			gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= PlayerAttributeChanged;

			ItemManager iteMgr = gameMgr.ItemMgr;
			iteMgr.OnItemInfoChangedEvent -= LotteryTickChanged;
		}
		UnsubscribeCDTimeEvent();
	}

	private void OnLotteryReward()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		// An already open reward panel is refreshed directly. Gold and ten-gold draws also go
		// straight to it, while every other draw type plays an effect first.
		if (UIManager.Instance.IsPanelOpend(PanelType.LotteryRewardPanel))
		{
			//如果panel已经打开，直接显示
			ShowRewardPanel();
		}
		else if (lotteryMgr.LastType != LotteryType.Gold && lotteryMgr.LastType != LotteryType.TenGold)
		{
			ShowRewardEffect();
		}
		else
		{
			ShowRewardPanel();
		}
	}

	private void OnLimitTimesInfoChanged()
	{
		// Changes while the panel is closed are ignored, because OnPanelStartOpen re-initializes
		// the limit info on the next open.
		if (!_openClosePanel.IsOpened)
		{
			return;
		}

		InitLotteryLimitInfo();
	}

	private void InitLotteryLimitInfo()
	{
		oneSoul.Init(LotteryType.Soul);
		tenSoul.Init(LotteryType.TenSoul);
		specialSoul.Init(LotteryType.Special);
	}

	private void ShowRewardEffect()
	{
		LotteryType lastType = GameManager.Instance.Lottery.LastType;

		//特效正在播放，取消timer，定格当前调用的特效
		if (_effectTimer != null)
		{
			// A new reward arriving mid-effect cancels the old timer, so only the newest draw's
			// timer ever opens the reward panel.
			_effectTimer.Cancel();
			_effectTimer = null;
		}

		// Each draw type pairs its effect with its own delay. For example, a TenSoul draw plays
		// soulTenEffect and opens the reward panel after btnSoulTenEffectTime.
		if (lastType == LotteryType.Soul)
		{
			soulEffect.ForcePlayEffect();
			_effectTimer = TimerEventMgr.Instance.Add(btnSoulEffectTime, ShowRewardPanel, TimeType.Unscaled);
		}
		else if (lastType == LotteryType.TenSoul)
		{
			soulTenEffect.ForcePlayEffect();
			_effectTimer = TimerEventMgr.Instance.Add(btnSoulTenEffectTime, ShowRewardPanel, TimeType.Unscaled);
		}
		else if (lastType == LotteryType.Special)
		{
			specialEffect.ForcePlayEffect();
			_effectTimer = TimerEventMgr.Instance.Add(btnSpecialEffectTime, ShowRewardPanel, TimeType.Unscaled);
		}
		// Blocks input while the effect plays. ShowRewardPanel closes this mask again.
		UIManager.Instance.OpenPanel(PanelType.InputMaskPanel);
	}

	private void ShowRewardPanel()
	{
		// Runs as the timer callback or directly, so the timer reference is dropped either way.
		_effectTimer = null;
		UIManager uiManager = UIManager.Instance;
		bool selfClear = uiManager.OpenPanel(PanelType.LotteryRewardPanel);
		// Reward items are pushed only when OpenPanel returns true. The input mask is closed in
		// both cases.
		if (selfClear)
		{
			OpenClosePanel panel = uiManager.GetPanel(PanelType.LotteryRewardPanel);
			LotteryRewardPanel lotteryRewardPanel = panel.GetComponent<LotteryRewardPanel>();
			System.Collections.Generic.List<LotteryRewardItem> lotteryRewardItems = GameManager.Instance.Lottery.RewardItems;
			lotteryRewardPanel.UpdateReward(lotteryRewardItems);
		}
		uiManager.ClosePanel(PanelType.InputMaskPanel);
	}

	private void OnPanelStartOpen(System.Object param)
	{
		// Refreshes every section before the cooldown listeners are attached, so the first tick
		// lands on labels that are already up to date.
		UpdatePanel();
		SubscribeCDTimeEvent();
		SetGoldCharacterStatus();
		InitLotteryLimitInfo();
		SetGoldSpecCharacterPortrait();
	}

	private void OnCloseStart()
	{
		UnsubscribeCDTimeEvent();
	}

	private void SubscribeCDTimeEvent()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		lotteryMgr.OnGoldCDChanged += UpdateGoldCD;
		_isRegistGoldTime = true;
		lotteryMgr.OnSoulCDChanged += UpdateSoulCD;
		_isRegistSoulTime = true;
	}

	private void UnsubscribeCDTimeEvent()
	{
		GameManager gameMgr = GameManager.Instance;
		// Without GameManager the flags are left as they are, since nothing can be removed.
		if (gameMgr == null)
		{
			return;
		}

		if (_isRegistGoldTime)
		{
			gameMgr.Lottery.OnGoldCDChanged -= UpdateGoldCD;
		}
		_isRegistGoldTime = false;

		if (_isRegistSoulTime)
		{
			gameMgr.Lottery.OnSoulCDChanged -= UpdateSoulCD;
		}
		_isRegistSoulTime = false;
	}

	private void SetCharacterPortrait(UISprite sprite, int resourceId, int stage)
	{
		CharacterResourceConfig conf = null;
		// GetResource fills conf through the out parameter. conf is only read when a resource was
		// found.
		CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResource(resourceId, stage, out conf);
		if( resource != null)
		{
			sprite.atlas = conf.PortraitAtlas;
			sprite.spriteName = resource.portrait;
			sprite.MakePixelPerfect();
		}
	}

	private void UpdatePanel()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;

		UpdateGoldCost();
		UpdateSoulCost();

		// Counts down to the next multiple of ten draws. For example, ALotteryCount 23 gives 23 %
		// 10 = 3, so 10 - 3 = 7 goes into string 2804. At 20 the count is 0 and string 2805 is
		// shown instead.
		int count = lotteryMgr.LotteryInfo.ALotteryCount % 10;
		if (count == 0)
		{
			labGoldCountReward.text = LanUtil.GetLanStr(2805);
		}
		else
		{
			labGoldCountReward.text = string.Format(LanUtil.GetLanStr(2804), (10 - count));
		}
		// Same countdown rule for BLotteryCount, with strings 2807 and 2806.
		count = lotteryMgr.LotteryInfo.BLotteryCount % 10;
		if (count == 0)
		{
			labSoulCountReward.text = LanUtil.GetLanStr(2807);
		}
		else
		{
			labSoulCountReward.text = string.Format(LanUtil.GetLanStr(2806), (10 - count));
		}

		firstSoulTenSpr.SetActive(lotteryMgr.LotteryInfo.SilverTenFirst == 1);
		otherSoulTenSpr.SetActive(lotteryMgr.LotteryInfo.SilverTenFirst == 0);
		firstSoulOneSpr.SetActive(lotteryMgr.LotteryInfo.BFirstTime == 1);
		otherSoulOneSpr.SetActive(lotteryMgr.LotteryInfo.BFirstTime == 0);

		// By the formula below, 10000 would read as 10. In that case the preferential object is
		// shown instead of a discount label.
		if (lotteryMgr.GoldTenDiscountNum == 10000)
		{
			goldTenDiscountObj.gameObject.SetActive(false);
			goldTenPreferentialObj.gameObject.SetActive(true);
		}
		else
		{
			goldTenDiscountObj.gameObject.SetActive(true);
			goldTenPreferentialObj.gameObject.SetActive(false);
			// Turns the value into tenths of the price, rounded as UpdateTenGoldCost does: 8000 * 0.0001 * 10 = 8.
			labGoldTenDiscount.text = string.Format(LanUtil.GetLanStr(101005), MathUtil.RoundToInt(lotteryMgr.GoldTenDiscountNum * 0.0001f * 10));
		}

		if (lotteryMgr.SoulTenDiscountNum == 10000)
		{
			soulTenDiscountObj.gameObject.SetActive(false);
			soulTenPreferentialObj.gameObject.SetActive(true);
		}
		else
		{
			soulTenDiscountObj.gameObject.SetActive(true);
			soulTenPreferentialObj.gameObject.SetActive(false);
			labSoulTenDiscount.text = string.Format(LanUtil.GetLanStr(101005), MathUtil.RoundToInt(lotteryMgr.SoulTenDiscountNum * 0.0001f * 10));
		}
	}

	private void UpdateGoldCost()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		// The StringBuilder is shared through Global, so it is cleared right before use.
		StringBuilder builder = Global.defaultStringBuilder;
		LotterySetting setting = ConfigManager.Instance.Lottery.GetConfigById(1);

		int hasGold = GameManager.Instance.MainPlayer.PlayerInfo.Gold;
		int cost = lotteryMgr.GoldCost;

		//暂时没有倒计时
		if (lotteryMgr.NextGoldCD <= 0)
		{
			if (lotteryMgr.FreeCount == 0)
			{
				//只显示花费
				labGoldFreeCount.text = LanUtil.GetLanStr(2801);
				labGoldCost.text = string.Format(LanUtil.GetLanStr(2004), cost);
				// Enabled colour when the player's gold covers the cost. For example, 90 gold
				// against a cost of 100 gives the disabled colour.
				labGoldCost.color = hasGold >= cost ? ColorConfig.Instance.GetEnabledColor() : ColorConfig.Instance.GetDisabledColor();
			}
			else
			{
				//可以免费抽
				builder.Clear();
				// Shows the remaining free draws over CopperBoxFreeTimes from the lottery setting,
				// for example 2/5.
				labGoldFreeCount.text = builder.AppendNumber(lotteryMgr.FreeCount).Append("/").AppendNumber(setting.CopperBoxFreeTimes).ToString();
				labGoldCost.text = LanUtil.GetLanStr(2803);
				labGoldCost.color = ColorConfig.Instance.GetEnabledColor();
			}
		}
		else
		{
			//有倒计时
			UpdateGoldCD(lotteryMgr.NextGoldCD);
			labGoldCost.text = string.Format(LanUtil.GetLanStr(2004), cost);
			labGoldCost.color = hasGold >= cost ? ColorConfig.Instance.GetEnabledColor() : ColorConfig.Instance.GetDisabledColor();
		}

		if (hasGold >= lotteryMgr.GoldTenCost)
		{
			labGoldCostTen.color = ColorConfig.Instance.GetEnabledColor();
		}
		else
		{
			labGoldCostTen.color = ColorConfig.Instance.GetDisabledColor();
		}
	}

	/// <summary>
	/// Handler for OnGoldCDChanged. A positive value writes the countdown, and zero or below
	/// redraws the whole gold section so the free state appears.
	/// </summary>
	private void UpdateGoldCD(float cd)
	{
		if (cd > 0)
		{
			labGoldFreeCount.text = string.Format(LanUtil.GetLanStr(2802), StringBuilderExtension.TimeToString2(cd));
		}
		else
		{
			UpdateGoldCost();
		}
	}

	private void UpdateSoulCost()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;

		// Soul costs are checked against counts of items 5121 and 5122, not the player's soul
		// attribute. A missing item or a non-positive count counts as 0.
		ItemInfo item = GameManager.Instance.ItemMgr.GetItemInfo(5121);
		int itemCount = 0;
		if (item != null && item.ItemCount > 0)
		{
			itemCount = item.ItemCount;
		}

		// Unlike the gold side, no free count is checked: once the cooldown reaches zero, the
		// single draw shows the free text and the timer label is hidden.
		if (lotteryMgr.NextSoulCD > 0)
		{
			UpdateSoulCD(lotteryMgr.NextSoulCD);
			int cost = lotteryMgr.SoulCost;
			labSoulCost.text = string.Format(LanUtil.GetLanStr(2004), cost);
			labSoulFreeTime.gameObject.SetActive(true);
			labSoulCost.color = itemCount >= cost ? ColorConfig.Instance.GetEnabledColor() : ColorConfig.Instance.GetDisabledColor();
		}
		else
		{
			labSoulCost.text = LanUtil.GetLanStr(2803);
			labSoulFreeTime.gameObject.SetActive(false);
			labSoulCost.color = ColorConfig.Instance.GetEnabledColor();
		}

		ItemInfo specialItem = GameManager.Instance.ItemMgr.GetItemInfo(5122);
		int specailCount = 0;
		if (specialItem != null && specialItem.ItemCount > 0)
		{
			specailCount = specialItem.ItemCount;
		}

		if (itemCount >= lotteryMgr.SoulTenCost)
		{
			labSoulCostTen.color = ColorConfig.Instance.GetEnabledColor();
		}
		else
		{
			labSoulCostTen.color = ColorConfig.Instance.GetDisabledColor();
		}

		if (specailCount >= lotteryMgr.SpecialCost)
		{
			labSpecialCost.color = ColorConfig.Instance.GetEnabledColor();
		}
		else
		{
			labSpecialCost.color = ColorConfig.Instance.GetDisabledColor();
		}
	}

	/// <summary>
	/// Handler for OnSoulCDChanged, following the same rule as UpdateGoldCD.
	/// </summary>
	private void UpdateSoulCD(float cd)
	{
		if (cd > 0)
		{
			labSoulFreeTime.text = string.Format(LanUtil.GetLanStr(2802), StringBuilderExtension.TimeToString2(cd));
		}
		else
		{
			UpdateSoulCost();
		}
	}

	private void OnBuyByGold()
	{
		StartLotteryResult result = GameManager.Instance.Lottery.StartLottery(LotteryType.Gold);
		// Both Success and Free count as started. Any other result opens the gold exchange notice.
		if (result != StartLotteryResult.Success && result != StartLotteryResult.Free)
		{
			AlertMgr.Instance.NoticeExchangeGold();
		}
	}

	private void OnBuyTenByGold()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		StartLotteryResult result = lotteryMgr.StartLottery(LotteryType.TenGold);
		// The ten-gold draw accepts only Success.
		if (result != StartLotteryResult.Success)
		{
			AlertMgr.Instance.NoticeExchangeGold();
			return;
		}
	}

	private void OnBuyBySoul()
	{
		GameManager gameMgr = GameManager.Instance;
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;

		// When updates are enabled and resources are incomplete, a single soul draw is still
		// allowed while BLotteryCount is 0. After that, the forced update continues instead.
		if (!AppConst.IsDisableUpdate)
		{
			if (GameSubPackManager.Instance.AllResourceUpdateSuccessed)
			{
				LotteryBySoul();
			}
			else
			{
				//检查皇冠次数时用，提示资源更新
				if (lotteryMgr.LotteryInfo.BLotteryCount > 0)
				{
					GameSubPackManager.Instance.ContinueForceUpdate();
				}
				else
				{
					LotteryBySoul();
				}
			}
		}
		else
		{
			LotteryBySoul();
		}
	}

	private void LotteryBySoul()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		// Only checks whether a draw is possible here. Free draws start at once, paid draws wait
		// for confirmation of SoulCost, and any other result opens buy tips for item 5121.
		StartLotteryResult result = lotteryMgr.CanStartLottery(LotteryType.Soul);
		if (result == StartLotteryResult.TodayTimesLimit)
		{
			AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(2817), null);
			return;
		}

		if (result == StartLotteryResult.Free)
		{
			lotteryMgr.StartLottery(LotteryType.Soul);
		}
		else if (result == StartLotteryResult.Success)
		{
			AlertMgr.Instance.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2815), lotteryMgr.SoulCost), EnterSoulLottery);
		}
		else
		{
			ItemIconInfo.ShowTipsPanel(ItemTipsType.BuyTips, 5121, 0, null);
		}
	}

	private void EnterSoulLottery(bool yesOrNo)
	{
		// Dialog callback: the draw starts only on yes.
		if (yesOrNo)
		{
			GameManager.Instance.Lottery.StartLottery(LotteryType.Soul);
		}
	}

	private void OnBuyTenBySoul()
	{
		// Unlike the single draw, the ten draw always needs completed resources while updates are
		// enabled.
		if (!AppConst.IsDisableUpdate)
		{
			if (GameSubPackManager.Instance.AllResourceUpdateSuccessed)
			{
				BuyTenBySoul();
			}
			else
			{
				GameSubPackManager.Instance.ContinueForceUpdate();
			}
		}
		else
		{
			BuyTenBySoul();
		}
	}

	private void BuyTenBySoul()
	{
		GameManager gameMgr = GameManager.Instance;
		// Free and any result not listed below give no feedback.
		StartLotteryResult result = gameMgr.Lottery.CanStartLottery(LotteryType.TenSoul);
		if (result == StartLotteryResult.Success)
		{
			AlertMgr.Instance.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(2815), gameMgr.Lottery.SoulTenCost), EnterTenSoulLottery);
		}
		else if (result == StartLotteryResult.NotSoul)
		{
			ItemIconInfo.ShowTipsPanel(ItemTipsType.BuyTips, 5121, 0, null);
		}
		else if (result == StartLotteryResult.TodayTimesLimit)
		{
			AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(2817), null);
		}
	}

	private void EnterTenSoulLottery(bool yesOrNo)
	{
		if (yesOrNo)
		{
			GameManager.Instance.Lottery.StartLottery(LotteryType.TenSoul);
		}
	}

	//金币神将
	private void OnBuySpecial()
	{
		if (!AppConst.IsDisableUpdate)
		{
			if (GameSubPackManager.Instance.AllResourceUpdateSuccessed)
			{
				BuySpecial();
			}
			else
			{
				GameSubPackManager.Instance.ContinueForceUpdate();
			}
		}
		else
		{
			BuySpecial();
		}
	}

	private void BuySpecial()
	{
		GameManager gameMgr = GameManager.Instance;
		// Starts the draw directly, with no CanStartLottery check or confirmation. NotSoul opens
		// buy tips for item 5122.
		StartLotteryResult result = gameMgr.Lottery.StartLottery(LotteryType.Special);
		if (result == StartLotteryResult.NotSoul)
		{
			ItemIconInfo.ShowTipsPanel(ItemTipsType.BuyTips, 5122, 0, null);
		}
		else if (result == StartLotteryResult.TodayTimesLimit)
		{
			AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(2817), null);
		}
	}

	private void PlayerAttributeChanged(PlayerAttributeType type, int changeValue)
	{
		// Filters on the manager's IsLotteryOpen rather than the panel's IsOpened. A soul change
		// redraws the soul section, which reads item counts.
		if (!GameManager.Instance.Lottery.IsLotteryOpen)
		{
			return;
		}
		if (type == PlayerAttributeType.Gold)
		{
			UpdateGoldCost();
		}
		else if (type == PlayerAttributeType.Soul)
		{
			UpdateSoulCost();
		}
	}

	private void OnGoldSpecialRewardChange()
	{
		if (!_openClosePanel.IsOpened)
		{
			return;
		}
		SetGoldCharacterStatus();
	}

	private void SetGoldCharacterStatus()
	{
		if (GameManager.Instance.Lottery.GoldSpecialRewardStatus == false)
		{
			goldSpecCharacter.gameObject.SetActive(false);
		}
		else
		{
			goldSpecCharacter.gameObject.SetActive(true);
		}
		// The grid is repositioned after the special character is shown or hidden so the layout
		// follows its visibility.
		uiGrid.Reposition();
	}

	public void OnOpenMainPanel()
	{
		MainSceneUIManager mgr = MainSceneUIManager.Instance;
		if(mgr != null)
		{
			// Closes this lottery panel through MainSceneUIManager, and does nothing when that
			// manager does not exist.
			mgr.ClosePanel(PanelType.LotteryPanel);
		}
	}

	public void OnOpenCopperCharacterPreview()
	{
		OpenLotteryCharacterPreviewPanel(global::Character.CharacterQualityType.Copper);
	}

	public void OnOpenSilverCharacterPreview()
	{
		OpenLotteryCharacterPreviewPanel(global::Character.CharacterQualityType.Silver);
	}

	public void OnOpenGoldCharacterPreview()
	{
		OpenLotteryCharacterPreviewPanel(global::Character.CharacterQualityType.Gold);
	}

	private void OpenLotteryCharacterPreviewPanel(global::Character.CharacterQualityType type)
	{
		CharacterShowPanel.PreviewType param = new CharacterShowPanel.PreviewType();
		param.systemType = SystemType.Lottery;
		param.qualityType = type;
		// Opens CharacterShowPanel with a lottery preview filtered by the quality passed in.
		UIManager.Instance.OpenPanel(PanelType.CharacterShowPanel, false, param);
	}

	private void OnLotteryDiscountChange(LotteryType type)
	{
		if (!_openClosePanel.IsOpened)
		{
			return;
		}
		// Only the ten-draw types have discounts to redraw. Other types are ignored.
		if (type == LotteryType.TenGold)
		{
			UpdateTenGoldCost();
		}
		else if (type == LotteryType.TenSoul)
		{
			UpdateTenSoulCost();
		}
	}


	private void UpdateTenGoldCost()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		int cost = lotteryMgr.GoldTenCost;
		labGoldCostTen.text = string.Format(LanUtil.GetLanStr(2004), cost);

		int hasGold = GameManager.Instance.MainPlayer.PlayerInfo.Gold;
		labGoldCostTen.color = hasGold >= cost ? ColorConfig.Instance.GetEnabledColor() : ColorConfig.Instance.GetDisabledColor();

		// Same badge rule as in UpdatePanel, applied to the gold ten-draw alone.
		if (lotteryMgr.GoldTenDiscountNum == 10000)
		{
			goldTenDiscountObj.gameObject.SetActive(false);
			goldTenPreferentialObj.gameObject.SetActive(true);
		}
		else
		{
			goldTenDiscountObj.gameObject.SetActive(true);
			goldTenPreferentialObj.gameObject.SetActive(false);
			labGoldTenDiscount.text = string.Format(LanUtil.GetLanStr(101005), MathUtil.RoundToInt(lotteryMgr.GoldTenDiscountNum * 0.0001f * 10));
		}
	}

	private void UpdateTenSoulCost()
	{
		LotteryMgr lotteryMgr = GameManager.Instance.Lottery;
		int cost = lotteryMgr.SoulTenCost;
		labSoulCostTen.text = string.Format(LanUtil.GetLanStr(2004), cost);

		ItemInfo item = GameManager.Instance.ItemMgr.GetItemInfo(5121);
		// Checks the ten-draw affordability against item 5121's count.
		int hasGold = item != null ? item.ItemCount : 0;
		labSoulCostTen.color = hasGold >= cost ? ColorConfig.Instance.GetEnabledColor() : ColorConfig.Instance.GetDisabledColor();

		if (lotteryMgr.SoulTenDiscountNum == 10000)
		{
			soulTenDiscountObj.gameObject.SetActive(false);
			soulTenPreferentialObj.gameObject.SetActive(true);
		}
		else
		{
			soulTenDiscountObj.gameObject.SetActive(true);
			soulTenPreferentialObj.gameObject.SetActive(false);
			labSoulTenDiscount.text = string.Format(LanUtil.GetLanStr(101005), MathUtil.RoundToInt(lotteryMgr.SoulTenDiscountNum * 0.0001f * 10));
		}
	}

	private void LotteryTickChanged(ItemInfo item, int oldCount)
	{
		if (!_openClosePanel.IsOpened)
		{
			return;
		}
		// Only items 5121 and 5122 trigger a full redraw. Changes to other items are ignored.
		if (item.ItemId == 5121 || item.ItemId == 5122)
		{
			UpdatePanel();
		}
	}
}
