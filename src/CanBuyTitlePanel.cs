/*
 * Lists the titles from TitleMgr.CanBuyTitleList in a recycled NGUI wrap list of CanBuyTitleItem
 * rows. Opening the panel runs Init, which chooses the close or back button and sizes the wrap
 * list; the wrap content then calls OnUpdateItem to fill each pooled row for a data index.
 * TitleMgr's tick updates the countdown and closes the panel when time runs out, and its per-title
 * change event refreshes the buy state of matching rows.
 */
using System.Collections.Generic;
using UnityEngine;


public class CanBuyTitlePanel : MonoBehaviour
{
    public UIScrollView scrollView;
    public UILabel timeLabel;
    public UIWrapContent wrapTitleList;

    public UISprite backButton;
    public UISprite closeButton;

    public OpenClosePanel _titlePanel;  //称号界面

    private OpenClosePanel _openClosePanel;
    private List<CanBuyTitleItem> _buyTitleList = new List<CanBuyTitleItem>();
    private void Awake()
    {
        if (scrollView == null ||  timeLabel == null || wrapTitleList == null || backButton ==null || closeButton ==null)
        {
            if (Global.DEBUG)
                Debug.LogError("CanBuyPanel component not bind! ");
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;
        GameManager gm = GameManager.Instance;
        // These subscriptions are removed in OnDestroy, the TitleMgr ones only while GameManager
        // still exists.
        gm.TitleMgr.TickEvent += ShowTime;
        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        titleMgr.SingleTitleChangedEvent += OnTitleInfoBuyChanged;
        wrapTitleList.onInitializeItem += OnUpdateItem;
        wrapTitleList.OnInitItemList += OnInitItemList;
        wrapTitleList.OnAddItemEvent += OnAddItem;
    }

    private void OnDestroy()
    {
        GameManager gm = GameManager.Instance;
        if(gm!=null)
        {
            TitleMgr titleMgr = gm.TitleMgr;
            titleMgr.SingleTitleChangedEvent -= OnTitleInfoBuyChanged;
            gm.TitleMgr.TickEvent -= ShowTime;

        }
        if (wrapTitleList != null)
        {
            wrapTitleList.onInitializeItem -= OnUpdateItem;
            wrapTitleList.OnInitItemList -= OnInitItemList;
            wrapTitleList.OnAddItemEvent -= OnAddItem;
        }
    }


    private void ShowTime()
    {
        // Ticks also arrive while the panel is closed and are ignored then.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        timeLabel.text = string.Format(LanUtil.GetLanStr(220017), titleMgr.OverTimeLeft.TimeToString4());
        // At 0 remaining time the panel closes itself and shows a notice whose answer may close
        // the whole title system.
        if (titleMgr.OverTimeLeft == 0)
        {
            if (!_openClosePanel.IsOpened)
            {
                return;
            }
            _openClosePanel.ClosePanel();
            AlertMgr.Instance.OpenYesPanel(LanUtil.GetLanStr(220009), OnClickClose);
        }
       
    }

    private void OnClickClose(bool yesOrNo)
    {
        // While the title panel is open, only this view closes; otherwise a yes also closes the
        // title system panel.
        if (_titlePanel.IsOpened)
        {
            return;
        }
        if (yesOrNo)
        {
            MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
            if (mgr != null)
                mgr.ClosePanel(PanelType.TitleSystemPanel);
        }
    }

    private void OnPanelOpenStart(object pram)
    {
        Init();
    }

    public void Init()
    {
        GameManager gm = GameManager.Instance;
        List<SpecialTitleInfo> titleList = gm.TitleMgr.CanBuyTitleList;
        // Opened over the title panel, the back button shows; opened on its own, the close button
        // shows.
        closeButton.gameObject.SetActive(!_titlePanel.gameObject.activeInHierarchy);
        backButton.gameObject.SetActive(_titlePanel.gameObject.activeInHierarchy);
        UpdateTitleListInfo(titleList);
    }


    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        var datas = GameManager.Instance.TitleMgr.CanBuyTitleList;
        // wrapIndex picks the pooled row and realIndex the data entry. This works only because
        // _buyTitleList follows ItemList order.
        _buyTitleList[wrapIndex].UpdateTitle(datas[realIndex].TitleId, datas[realIndex].PriceType);
    }

    void UpdateTitleListInfo(List<SpecialTitleInfo> titleList)
    {
        int count = titleList.Count;
        // Example: 5 titles give MaxIndex 4. If it was already 4, the rows are refreshed
        // explicitly instead. An empty list gives -1.
        if (wrapTitleList.MaxIndex == (count - 1))
        {
            wrapTitleList.ForceUpdateItemList();
        }
        else
        {
            wrapTitleList.MaxIndex = (count - 1);
        }
        scrollView.ResetPosition();
    }

    void OnAddItem(Transform item)
    {
        CanBuyTitleItem titleItem = item.GetComponent<CanBuyTitleItem>();
        _buyTitleList.Add(titleItem);
    }
    void OnInitItemList()
    {
        // Rebuilt in ItemList order so it stays parallel to the wrap indices.
        _buyTitleList.Clear();
        var itemList = wrapTitleList.ItemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform itemGO = itemList[i];
            CanBuyTitleItem titleItem = itemGO.GetComponent<CanBuyTitleItem>();
            _buyTitleList.Add(titleItem);
        }
    }

    void OnTitleInfoBuyChanged(TitleChangeType changetype, int id)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        int count = _buyTitleList.Count;
        // There is no break, so every row holding this id is refreshed.
        for (int i = 0; i < count; i++)
        {
            CanBuyTitleItem item = _buyTitleList[i];
            if (item.Id == id)
            {
                item.UpdateTitleBuy(id);
            }
        }

    }

}
