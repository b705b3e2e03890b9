/*
 * Keeps the top-up store panel in step with RechargeMgr and the player's soul. Awake wires the
 * open hook, the two buttons and six manager and player events, and OnDestroy unhooks the same
 * events. Each of those events can end in UpdatePanel, which does nothing while the panel is
 * closed. When it is open, UpdatePanel rebuilds the commodity rows from a pool of labels cloned
 * from a hidden template. A row's GameObject name carries its commodity id, which the click
 * handler parses back to request the purchase, and failed results become tips through AlertMgr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top-up store: the player's soul, one row per commodity on sell (a click buys it, with soul
/// or through the platform pay; a timed VIP offer only while it runs, with its countdown), and the
/// soul bingo of the "perfect recharge" event.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ReChargeSoulPanel : MonoBehaviour
{
    public UILabel soulLabel;
    public UIGrid commodityGrid;
    public UILabel commodityTemplate;
    public UIButton bingoBtn;
    public UILabel bingoLabel;
    public UIButton closeBtn;

    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Pool of row labels; index i is the i-th shown row, and rows past the current count stay
    /// inactive for reuse instead of being destroyed.
    /// </summary>
    private List<UILabel> _commodityList = new List<UILabel>();

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        // The template is hidden so that only its clones appear as rows; GetCommodityLabel
        // activates each clone it hands out.
        commodityTemplate.gameObject.SetActive(false);
        EventDelegate.Add(bingoBtn.onClick, OnBingo);
        EventDelegate.Add(closeBtn.onClick, OnClose);

        GameManager gameMgr = Singleton<GameManager>.Instance;
        gameMgr.RechargeMgr.OnPurchaseCommodityEvent += OnPurchaseCommodity;
        gameMgr.RechargeMgr.OnCommidityOnSellListUpdateEvent += UpdatePanel;
        gameMgr.RechargeMgr.BingoCountChangedEvent += UpdatePanel;
        gameMgr.RechargeMgr.CommodityBaseRewardRatioChangedEvent += UpdatePanel;
        // TickEvent also lands on UpdatePanel, and that is what moves the countdown text of the
        // VIP offers while the panel is open.
        gameMgr.RechargeMgr.TickEvent += UpdatePanel;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.RechargeMgr.OnPurchaseCommodityEvent -= OnPurchaseCommodity;
            gameMgr.RechargeMgr.OnCommidityOnSellListUpdateEvent -= UpdatePanel;
            gameMgr.RechargeMgr.BingoCountChangedEvent -= UpdatePanel;
            gameMgr.RechargeMgr.CommodityBaseRewardRatioChangedEvent -= UpdatePanel;
            gameMgr.RechargeMgr.TickEvent -= UpdatePanel;
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        }
    }

    void OnOpenStart(object param)
    {
        UpdatePanel();
    }

    private void UpdatePanel()
    {
        // A closed panel skips the work; OnOpenStart redraws when the panel opens, so nothing
        // shown goes stale.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        RechargeMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeMgr;
        soulLabel.text = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.Soul.ToString();
        List<RechargeBaseInfo> list = rechargeMgr.OnSellCommidityList;
        int count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            RechargeBaseInfo info = list[i];
            string leftTime = string.Empty;
            NormalCommodity commodity = null;
            int bought = 0;
            // A VIP recommend commodity shows only while a matching offer is in
            // OnSellVipRecommend; without one the row is skipped and count does not advance.
            if (rechargeMgr.IsVipRecommendCommodity(info))
            {
                VipRechargeBaseInfo offer = GetVipOffer(info.CommodityId);
                if (offer == null)
                {
                    continue;
                }
                leftTime = " " + offer.OverTimeLeft.TimeToString4();
                // A VIP gift counts as bought once or not at all, so bought is 0 or 1.
                bought = rechargeMgr.IsBuyVipGift(info.CommodityId) ? 1 : 0;
            }
            else
            {
                commodity = rechargeMgr.GetNormalCommodity(info.CommodityId);
                bought = commodity == null ? 0 : commodity.PurchasedTimes;
            }
            // count++ keeps the shown rows packed: if the second of three commodities is skipped,
            // the third takes label index 1.
            UILabel label = GetCommodityLabel(count++);
            label.name = info.CommodityId.ToString();
            float ratio = commodity == null ? 1f : commodity.BaseRewardRatio;
            // For example, id 101, a price text P, 2 of 5 bought, ratio 1.5 and no timer give "101
            // P 2/5 x1.5".
            label.text = string.Format("{0} {1} {2}/{3} x{4}{5}", info.CommodityId, RechargeMgr.GetPriceCount(info.CommodityPrice),
                bought, info.Count, ratio, leftTime);
        }
        // Hides labels left over from an earlier, longer list, so a shorter list leaves no old
        // rows behind.
        for (int i = count; i < _commodityList.Count; i++)
        {
            _commodityList[i].gameObject.SetActive(false);
        }
        // Runs after rows are shown and hidden, so the grid lays out the final set.
        commodityGrid.Reposition();
        bingoBtn.gameObject.SetActive(rechargeMgr.IsBaseRewardRatioActivityOpen);
        bingoLabel.text = string.Format("x{0} {1}/{2}", rechargeMgr.CurBaseRewardRatio, rechargeMgr.LeftBingoCount, rechargeMgr.MaxBingoCount);
    }

    private VipRechargeBaseInfo GetVipOffer(int commodityId)
    {
        List<VipRechargeBaseInfo> offers = Singleton<GameManager>.Instance.RechargeMgr.OnSellVipRecommend;
        for (int i = 0; i < offers.Count; i++)
        {
            if (offers[i].CommodityId == commodityId)
            {
                return offers[i];
            }
        }
        return null;
    }

    private UILabel GetCommodityLabel(int index)
    {
        if (index >= _commodityList.Count)
        {
            UILabel label = Instantiate(commodityTemplate) as UILabel;
            label.transform.SetParent(commodityGrid.transform, false);
            UIEventListener.Get(label.gameObject).onClick = OnClickCommodity;
            _commodityList.Add(label);
        }
        _commodityList[index].gameObject.SetActive(true);
        return _commodityList[index];
    }

    private void OnClickCommodity(GameObject go)
    {
        // UpdatePanel set the label's name to the commodity id, so int.Parse recovers it; renaming
        // the rows elsewhere would break this.
        Buy(int.Parse(go.name));
    }

    private void Buy(int commodityId)
    {
        PurchaseFailedType result = Singleton<GameManager>.Instance.RechargeMgr.ReqPurchaseCommodity(commodityId);
        // A soul shortage opens AlertMgr's recharge notice instead of a tip; None means the
        // request went out, and the panel then waits for OnPurchaseCommodityEvent.
        if (result == PurchaseFailedType.SoulNotEnough)
        {
            Singleton<AlertMgr>.Instance.NoticeRechargeSoul();
        }
        else if (result != PurchaseFailedType.None)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(GetFailedTextId(result)));
        }
    }

    /// <summary>
    /// The text of a failed purchase: top-up closed or forbidden (AlertMgr's notice), the
    /// purchase condition unmet, or the commodity not on sell (or expired).
    /// </summary>
    private static int GetFailedTextId(PurchaseFailedType result)
    {
        // Buy never passes None or SoulNotEnough here, so among the current values the default
        // covers only CommodityNotOnSell and CommodityExpiry.
        switch (result)
        {
            case PurchaseFailedType.RechargeNotOpen:
            case PurchaseFailedType.ForbiddenRecharge:
                return 2111;
            case PurchaseFailedType.NotMeetPurchasePrecondition:
                return 129491;
            default:
                return 129490;
        }
    }

    private void OnBingo()
    {
        // Results other than the two below show no tip; the panel redraws through
        // BingoCountChangedEvent and CommodityBaseRewardRatioChangedEvent when RechargeMgr raises
        // them.
        RechargeSoulBingoResult result = Singleton<GameManager>.Instance.RechargeMgr.ReqRechargeSoulBingo();
        if (result == RechargeSoulBingoResult.SoulBingoTimesNotEnough)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(129492));
        }
        else if (result == RechargeSoulBingoResult.BaseRewardRatioActivityNotOpen)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(129493));
        }
    }

    private void OnPurchaseCommodity(int commodityId, CommodityType type, int purchasedTimes)
    {
        UpdatePanel();
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int changeValue)
    {
        if (type == PlayerAttributeType.Soul)
        {
            UpdatePanel();
        }
    }

    private void OnClose()
    {
        _openClosePanel.Close(false);
    }
}
