/*
 * Shows one exchange offer, either gold or the other exchange type chosen by the open parameter.
 * The panel displays the amount gained, the soul cost and remaining times, and sends the exchange
 * request. OnOpenStart stores _type and UpdatePanel reads everything from ExchangeMgr.
 * OnExchangeInfoChange triggers the same redraw while the panel is open.
 */
using UnityEngine;

public class ExchangePanel : MonoBehaviour {
    public UILabel labTitle;
    public UILabel labDesc;
    public UILabel labSoulCost;
    public UILabel energyExchangeCount;
    public UILabel moneyExchangeCount;
    public UILabel labChanceCount;

    public GameObject energyObj;
    public GameObject moneyObj;

    public UIButton btnClose;
    public UIButton btnExchange;

    private OpenClosePanel _openClosePanel;
    private ExchangeType _type;

    private void Awake() {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;

        Singleton<GameManager>.Instance.Exchange.OnExchangeInfoChange += UpdatePanel;
        EventDelegate.Add(btnClose.onClick, OnClose);
        EventDelegate.Add(btnExchange.onClick, OnExchange);
    }

    private void OnOpenStart(object param) {
        // The open parameter must be a boxed ExchangeType; anything else makes this cast throw.
        _type = (ExchangeType)param;
        UpdatePanel();
    }

    private void OnDestroy() {
        var mgr = GameManager.Instance;
        if (mgr != null) {
            mgr.Exchange.OnExchangeInfoChange -= UpdatePanel;
        }
        if (_openClosePanel != null) {
            _openClosePanel.OnOpenStartEvent -= OnOpenStart;
        }
    }

    private void UpdatePanel() {
        // OnExchangeInfoChange can fire while the panel is closed; drawing is skipped then.
        if (!_openClosePanel.IsOpened) {
            return;
        }
        ExchangeMgr mgr = GameManager.Instance.Exchange;
        // Every type other than ExchangeGold uses the energy texts and block.
        bool isGetGold = _type == ExchangeType.ExchangeGold;

        labTitle.text = isGetGold ? LanUtil.GetLanStr(2301) : LanUtil.GetLanStr(2303);
        labDesc.text = isGetGold ? LanUtil.GetLanStr(2302) : LanUtil.GetLanStr(2304);

        // Only the label in the visible block is written; the hidden block keeps its older text.
        int num = mgr.GetExchangeNum(_type);
        if (isGetGold) {
            moneyExchangeCount.text = string.Format(LanUtil.GetLanStr(2306), num);
        } else {
            energyExchangeCount.text = string.Format(LanUtil.GetLanStr(2306), num);
        }
        moneyObj.SetActive(isGetGold);
        energyObj.SetActive(!isGetGold);

        int soulCost = mgr.GetExchangeNeedSoul(_type);
        // Uses the same format id 2306 as the amount labels.
        labSoulCost.text = string.Format(LanUtil.GetLanStr(2306), soulCost);

        int times = mgr.GetLeftExchangeTimes(_type);
        labChanceCount.text = string.Format(LanUtil.GetLanStr(2305), times);
    }

    public void OnClose() {
        _openClosePanel.Close(false);
    }

    private void OnExchange() {
        ExchangeMgr mgr = GameManager.Instance.Exchange;
        AlertMgr alert = AlertMgr.Instance;
        ExchangeStatus ret = mgr.ReqExchangeMsg(_type);
        if (ret == ExchangeStatus.TimesNotEnough) {
            // Text 2307 is shown when IsExceedMaxExchangeCount is true, otherwise 6524.
            string tips = !ExchangeMgr.IsExceedMaxExchangeCount(_type) ? LanUtil.GetLanStr(6524) : LanUtil.GetLanStr(2307);
            alert.OpenSimpleTips(tips);

        }else if (ret == ExchangeStatus.SoulNotEnough) {
            // Closes this panel before the recharge notice appears.
            OnClose();
            alert.NoticeRechargeSoul();
        } else if (ret == ExchangeStatus.LevelNotRequire) {
            alert.OpenSimpleTips(LanUtil.GetLanStr(2318));
        }
    }
}
