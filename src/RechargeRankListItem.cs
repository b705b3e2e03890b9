/*
 * Feeds a recycling UIWrapContent list with player names from RechargeRankMgr, for the rank type
 * and show type chosen on the linked RechargeRankPanel. The wrap content reports its pooled rows
 * through OnInitItemList and OnAddItem, which keep _rechargeRankItemList in the same order. It
 * asks for row contents through OnInitializeItem. FlushRankList sizes the list from the name count
 * when the panel opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechargeRankListItem : MonoBehaviour
{
    public UIWrapContent rankContent;
    public RechargeRankPanel rechargePanel;
    private OpenClosePanel _openClose;
    /// <summary>
    /// Holds the RechargeRankItem of each pooled row, indexed by the wrap index that UIWrapContent
    /// passes back.
    /// </summary>
    private List<RechargeRankItem> _rechargeRankItemList = new List<RechargeRankItem>();
    void Awake()
	{
        if (rankContent == null || rechargePanel == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("RechargeRankListItem component not bind!");
			}
		}
        _openClose = GetComponent<OpenClosePanel>();
        _openClose.OnOpenStartEvent += OnOpenStart;
        rankContent.onInitializeItem += OnInitializeItem;
        rankContent.OnInitItemList += OnInitItemList;
        rankContent.OnAddItemEvent += OnAddItem;
    }
    void OnDestroy()
    {
        _openClose.OnOpenStartEvent -= OnOpenStart;
        if (rankContent != null)
        {
            rankContent.onInitializeItem -= OnInitializeItem;
            rankContent.OnInitItemList -= OnInitItemList;
            rankContent.OnAddItemEvent -= OnAddItem;
        }
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!_openClose.IsOpened)
        {
            return;
        }
        RechargeRankBean rankbean = Singleton<GameManager>.Instance.RechargeRankMgr.GetRankListByTypeAndShowType(
            rechargePanel.RankType,
            rechargePanel.ShowType);
        if (rankbean == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarningFormat("bean by rankType ->{0} showType -> {1} is null!",rechargePanel.RankType,rechargePanel.ShowType);
            }
            return;
        }
        List<string> rankbeanNameList = rankbean.GetRankNameList();
        // wrapIndex picks the pooled row and realIndex the data position. The shown rank is
        // one-based, so realIndex 0 shows rank 1 with the first name.
        _rechargeRankItemList[wrapIndex].SetRankInfo(realIndex+1,rankbeanNameList[realIndex]);
    }
    void OnInitItemList()
    {
        // Cleared first so a new item list replaces the old rows instead of being appended to
        // them.
        _rechargeRankItemList.Clear();
        List<Transform> itemList = rankContent.ItemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform t = itemList[i];
            RechargeRankItem hItem = t.GetComponent<RechargeRankItem>();
            _rechargeRankItemList.Add(hItem);
        }
    }

    void OnAddItem(Transform item)
    {
        RechargeRankItem hItem = item.GetComponent<RechargeRankItem>();
        _rechargeRankItemList.Add(hItem);
    }
    void OnOpenStart(object param)
    {
        if (!_openClose.IsOpened)
        {
            return;
        }
        FlushRankList();
    }

    public void FlushRankList()
    {
        RechargeRankBean rankbean = Singleton<GameManager>.Instance.RechargeRankMgr.GetRankListByTypeAndShowType(
                    rechargePanel.RankType,
                    rechargePanel.ShowType);
        if (rankbean == null)
        {
            return;
        }
        List<string> rankbeanNameList = rankbean.GetRankNameList();
        // MaxIndex is the last data index, so 20 names give 19 and an empty list gives -1. When
        // the count is unchanged, the rows are forced to redraw instead.
        if (rankContent.MaxIndex == rankbeanNameList.Count-1)
        {
            rankContent.ForceUpdateItemList();
        }
        else
        {
            rankContent.MaxIndex = rankbeanNameList.Count - 1;
        }
    }
}
