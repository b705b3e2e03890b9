/*
 * Tips panel for a single item: name, description, owned count, optional remaining time, and a
 * list of link buttons to the places where the item drops. OpenClosePanel drives it. Each
 * open-start event carries an ItemTipsParam, and OnPanelOpenStart refreshes the content through
 * UpdatePanel before resetting the scroll view. The link buttons form a pool in _levelBtnList:
 * grid children gathered in Init, plus clones of linkTemplate added when there are more targets.
 * Every pooled button reports its clicks to OnLinkClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemTipsPanel : MonoBehaviour
{
	public UILabel labItemName;
	public UILabel labDesc;
	public ItemIconInfo itemIcon;
	public UILabel labItemNum;
	public UIScrollView scrollView;

	public UIGrid gridLink;
	public TipsLinkItem linkTemplate;

    public UILabel labelTimeRemain;
	/// <summary>
	/// Button pool reused across opens. It only grows; entries beyond the current target count are
	/// hidden.
	/// </summary>
	private List<TipsLinkItem> _levelBtnList;
	/// <summary>
	/// Scratch list that is cleared, refilled and sorted on each refresh, so no array is allocated
	/// per open.
	/// </summary>
	private List<TargetSystem> _cacheTargetList = new List<TargetSystem>();

	private OpenClosePanel _openClosePanel;

	#region Mono
	private void Awake()
	{
		if (labItemName == null || labDesc == null || itemIcon == null || gridLink == null || linkTemplate == null || scrollView == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("(ItemTipsPanel)Bind Error: bind objects can not be null.");
			}
		}

		Init();

		_openClosePanel = GetComponent<OpenClosePanel>();
		if (_openClosePanel == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("(ItemTipsPanel)Component Error: OpenClosePanel should be added.");
			}
		}

		// Subscribed here and removed in OnDestroy.
		_openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

	}

	private void OnDestroy()
	{
		if (_openClosePanel != null)
		{
			_openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
		}
	}

	private void OnPanelOpenStart(object param)
	{
		// A null param leaves the id at -1. An id with no config returns before any widget is
		// touched.
		int itemId = -1;
        int validity = 0;
		if (param != null)
		{
            ItemTipsParam tipParam = (ItemTipsParam)param;
			itemId = tipParam.itemId;
            validity = tipParam.validity;
		}

	    ItemConfig item = ConfigManager.Instance.Item.GetConfigById(itemId);
        if (item == null)
        {
            return;
        }

        if (labelTimeRemain != null)
        {
            // Hidden on every open. UpdatePanel shows it again only for a positive validity.
            labelTimeRemain.gameObject.SetActive(false);
        }

		UpdatePanel(itemId, validity);
		scrollView.ResetPosition();
	}
	#endregion

	#region private
	private void Init()
	{
		_levelBtnList = new List<TipsLinkItem>();
		gridLink.GetComponentsInChildren(_levelBtnList);
		for (int i = 0; i < _levelBtnList.Count; i++)
		{
			TipsLinkItem item = _levelBtnList[i];
			item.OnLinkClick += OnLinkClick;
			item.gameObject.SetActive(false);
		}

		gridLink.sorting = UIGrid.Sorting.None;
	}

    private void UpdatePanel(int itemId, int validity)
	{
		ItemConfig item = ConfigManager.Instance.Item.GetConfigById(itemId); 
		// SetItemEx supplies the icon's owned count. It passes no validity, so the icon's expiry
		// marker is hidden.
		itemIcon.SetItemEx(itemId);
		labItemName.text = LanUtil.GetLanStr(item.ItemName);
		labDesc.text = ItemManager.GetItemDescription(itemId, item.ItemDescribe);

		ItemManager itemMgr = GameManager.Instance.ItemMgr;
		ItemInfo itemInfo = itemMgr.GetItemInfo(itemId);
		if (itemInfo != null)
		{
			labItemNum.text = itemInfo.ItemCount.ToString();
		}
		else
		{
			labItemNum.text = "0";
		}

        if (validity > 0 && labelTimeRemain != null)
        {
            labelTimeRemain.gameObject.SetActive(true);
            labelTimeRemain.text = string.Format(LanUtil.GetLanStr(129516), StringBuilderExtension.GetTimeFormat3(validity));
        }

		ResetLevelBtns(item);
	}

	/// <summary>
	/// Comparer for drop links. Unlocked systems come first, then param3 == 1, then param3 == 2,
	/// then levels ahead of other systems, and levels by unlock state and ascending id. Example: an
	/// unlocked shop with param3 1, an unlocked level 3 and a locked level 5 sort in that order.
	/// Non-level pairs compare as equal, and List.Sort is not stable, so their relative order is
	/// not fixed.
	/// </summary>
	static int SortLink(TargetSystem a, TargetSystem b)
	{
		SystemType aType = (SystemType)a.systemType;
		SystemType bType = (SystemType)b.systemType;
		bool isASysUnlocked = MainSceneUIManager.IsSystemUnlock(aType, a.param1);
		bool isBSysUnlocked = MainSceneUIManager.IsSystemUnlock(bType, b.param1);

		if (isASysUnlocked && isBSysUnlocked)
		{
			return SortRecommend(a, b);
		}
		else if (isASysUnlocked || isBSysUnlocked)
		{
			return isASysUnlocked && !isBSysUnlocked ? -1 : 1;
		}
		else
		{
			return SortRecommend(a, b);
		}
	}

	static int SortRecommend(TargetSystem a, TargetSystem b)
	{
		int aRecom = a.param3;
		int bRecom = b.param3;
		bool aIsRecom = aRecom == 1;
		bool bIsRecom = bRecom == 1;
		if ( aIsRecom && bIsRecom )
		{
			return SortItem(a, b);
		}
		else if (aIsRecom || bIsRecom)
		{
			return aIsRecom ? -1 : 1;
		}
		else
		{
			return SortHighProbability(a, b);
		}
	}

	static int SortHighProbability(TargetSystem a, TargetSystem b)
	{
		int aRecom = a.param3;
		int bRecom = b.param3;
		bool aIsRecom = aRecom == 2;
		bool bIsRecom = bRecom == 2;
		if (aIsRecom && bIsRecom)
		{
			return SortItem(a, b);
		}
		else if (aIsRecom || bIsRecom)
		{
			return aIsRecom ? -1 : 1;
		}
		else
		{
			return SortItem(a, b);
		}
	}

	static int SortItem(TargetSystem a, TargetSystem b)
	{
		SystemType aType = (SystemType)a.systemType;
		SystemType bType = (SystemType)b.systemType;
		if (aType == SystemType.Levels && bType == SystemType.Levels)
		{
			return SortLevel(a.param1, b.param1);
		}
		else if (aType == SystemType.Levels || bType == SystemType.Levels)
		{
			return aType == SystemType.Levels ? -1 : 1;
		}
		else
		{
			return 0;
		}
	}


	/// <summary>
	/// Unlocked levels come before locked ones, and within each group the lower id comes first.
	/// </summary>
	static int SortLevel(int a, int b)
	{
		bool aIsComplete = MainSceneUIManager.IsLevelUnlocked(a);
		bool bIsComplete = MainSceneUIManager.IsLevelUnlocked(b);

		if (aIsComplete && bIsComplete)
		{
			return a < b ? -1 : 1;
		}
		else if (aIsComplete || bIsComplete)
		{
			return aIsComplete && !bIsComplete ? -1 : 1;
		}
		else
		{
			return a < b ? -1 : 1;
		}
	}

	/// <summary>
	/// Assigns the sorted targets to pool buttons in order, cloning the template when the pool runs
	/// out. For example, a pool of 5 with 3 targets shows buttons 0–2 and hides 3–4. An item with
	/// no drop links hides every button.
	/// </summary>
	private void ResetLevelBtns(ItemConfig item)
	{
		_cacheTargetList.Clear();

		TipsLinkItem btn = null;
		int loopIndex = 0;

		TargetSystem[] DropLink = item.DropLink;
		if (DropLink.Length > 0)
		{
			_cacheTargetList.AddRange(DropLink);
			_cacheTargetList.Sort(SortLink);

			for (int iMax = _cacheTargetList.Count; loopIndex < iMax; loopIndex++)
			{
				TargetSystem target = _cacheTargetList[loopIndex];
			   
				if (loopIndex < _levelBtnList.Count)
				{
					btn = _levelBtnList[loopIndex];
				}
				else
				{
					Transform t = linkTemplate.transform;
					btn = UnityEngine.Object.Instantiate(linkTemplate, t.position, t.rotation) as TipsLinkItem;
					// The clone takes the template's parent and scale so that the grid lays it out
					// like the others. Its click is hooked at the same point Init hooks the
					// existing buttons.
					btn.transform.parent = t.parent;
					btn.transform.localScale = t.localScale;
					_levelBtnList.Add(btn);
					btn.OnLinkClick += OnLinkClick;
				}

				btn.UpdateDropBtn(target);
				btn.gameObject.SetActive(true);
			}
		}

		for (; loopIndex < _levelBtnList.Count; loopIndex++)
		{
			_levelBtnList[loopIndex].gameObject.SetActive(false);
		}

		gridLink.Reposition();
	}

	private void OnLinkClick(TargetSystem target)
	{
		MainSceneUIManager mainUIManager = MainSceneUIManager.Instance;
		if (mainUIManager != null)
		{
            SystemType systemType = (SystemType)target.systemType;
            // The panel closes only when the target system is unlocked. The open request to the
            // main UI is made either way.
            if (MainSceneUIManager.IsSystemUnlock(systemType, target.param1))
            {
                CloseSelf();
            }

			mainUIManager.OpenTargetSystemEx(target);
		}
		
	}
	#endregion

	#region public

	public void CloseSelf()
	{
		_openClosePanel.Close();
	}
	#endregion

}
