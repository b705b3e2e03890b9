/*
 * Draws one item slot: an icon, a rank frame, an optional item-type badge, a count label and an
 * expiry marker. It also opens the matching tips panel when asked. The public SetItem overloads
 * all lead to the six-argument SetItem, which stores the ids, counts and reward list, looks up the
 * item config and then paints each widget. SetItemByNomal paints in the same way for a display id
 * while keeping a separate true id. UpdateItem replays the stored inputs with a fresh count, so it
 * depends on an earlier SetItem. Awake caches the optional buttons that decide where sprite names
 * are written, so it must run before the first SetItem.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ItemIconInfo : MonoBehaviour
{
	/// <summary>
	/// Display mode. When it isn't Simple, SetItem fills in labCount. Assign it through Type or
	/// IconType so that the label's visibility follows it.
	/// </summary>
	public ItemIconType type;
	/// <summary>
	/// The tips type that OnShowTips uses. It defaults to the detailed item tips.
	/// </summary>
	public ItemTipsType tipsType = ItemTipsType.DetailTips;
	public UISprite imgIcon;
	public UISprite imgBorder;
	public UISprite typeIcon;
	public UILabel labCount;
	/// <summary>
	/// Optional marker. SetItem and SetItemByNomal show it only when validity is above zero.
	/// </summary>
	public GameObject validityRoot;
	public bool hasSellBtn;

	/// <summary>
	/// Cached in Awake. When present, the icon sprite is written to this button's normalSprite
	/// instead of to imgIcon.spriteName. _imgBorderBtn works the same way for the frame.
	/// </summary>
	private UIButton _imgIconBtn;
	private UIButton _imgBorderBtn;

	/// <summary>
	/// Set only by SetItemByNomal. The SetItem paths leave it unchanged.
	/// </summary>
	private int _trueItemId;
	/// <summary>
	/// The item config id that is actually displayed and shown in tips. For systems other than
	/// Item, it is the id mapped through IconConfig.
	/// </summary>
	private int _itemId;
	private int _itemCount;
	private int _needCount;
	private int _validity;
	/// <summary>
	/// The system and the unmapped id from the last SetItem, kept so that UpdateItem can replay the
	/// call without mapping the id twice.
	/// </summary>
	private IconSystemId _iconSystemId;
	private int _iconSourceId;
	/// <summary>
	/// The component's own copy of the caller's reward list, refilled on each set. OnShowTips
	/// passes it on only for SimpleRewardListTips.
	/// </summary>
	private List<RewardItem> _rewardItemList = new List<RewardItem>();

	public int Validity
	{
		get { return _validity; }
	}

	public int TrueItemId
    {
        get { return _trueItemId; }
    }

    public int ItemId
    {
        get { return _itemId; }
    }

    public int ItemCount
    {
        get { return _itemCount; }
    }

	/// <summary>
	/// The setter falls back to Simple when no count label is bound. For example, assigning HasNum
	/// without labCount stores Simple and logs a warning in debug builds.
	/// </summary>
	public ItemIconType Type
	{
		get { return type; }
		set
		{
			if (value != ItemIconType.Simple && labCount == null)
			{
				value = ItemIconType.Simple;
				if (Global.DEBUG)
				{
					Debug.LogWarning("ItemIconInfo labCount not bind!");
				}
			}

			type = value;
			if (labCount != null)
			{
				labCount.gameObject.SetActive(type != ItemIconType.Simple);
			}
		}
	}

	public ItemTipsType TipsType
	{
		get { return tipsType; }
		set { tipsType = value; }
	}

	/// <summary>
	/// Unlike Type, this setter does no fallback. The label is visible only for HasNum, whereas
	/// Type shows it for any value other than Simple.
	/// </summary>
	public ItemIconType IconType
	{
		get { return type; }
		set
		{
			type = value;
			if (labCount != null)
			{
				if (type == ItemIconType.HasNum)
				{
					labCount.gameObject.SetActive(true);
				}
				else
				{
					labCount.gameObject.SetActive(false);
				}
			}
		}
	}

	#region Mono
	void Awake()
	{
		// If any of the three required sprites is missing, Awake stops here: the button caches
		// stay null and the label visibility is not applied.
		if (imgIcon == null || imgBorder == null || typeIcon == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning("(ItemIconInfo)Bind Error: bind objects can not be null.");
			}

			return;
		}

		if (type != ItemIconType.Simple && labCount == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogWarning("ItemIconInfo bind error");
			}
		}

		// Assigning through IconType makes the inspector value drive labCount's visibility.
		IconType = type;

		_imgIconBtn = imgIcon.GetComponent<UIButton>();
		_imgBorderBtn = imgBorder.GetComponent<UIButton>();
	}
	#endregion

	#region private
	#endregion

    #region public
    /// <summary>
    /// Shortcut for the Item system with no need count. The label then shows the owned count alone,
    /// in the localized format.
    /// </summary>
    public void SetItem(int itemId, int itemCount, List<RewardItem> rewardList = null, int validity = 0)
    {
        SetItem(IconSystemId.Item, itemId, itemCount, 0, rewardList, validity);
    }

    public void SetItem(int itemId, int itemCount, int needCount, List<RewardItem> rewardList = null, int validity = 0)
    {
        SetItem(IconSystemId.Item, itemId, itemCount, needCount, rewardList, validity);
    }

    /// <summary>
    /// The count is passed as 0, so a visible label shows 0 in the locked color.
    /// </summary>
    public void SetItem(int itemId, List<RewardItem> rewardList = null, int validity = 0)
    {
        SetItem(IconSystemId.Item, itemId, 0, 0, rewardList, validity);
    }

    /// <summary>
    /// Main entry point. It stores all inputs first and only then paints, so the stored state is
    /// updated even when the config lookup below fails.
    /// </summary>
    public void SetItem(IconSystemId typeId, int itemId, int itemCount = 0, int needCount = 0, List<RewardItem> rewardList = null, int validity = 0)
    {
        // The previous reward list is dropped even when rewardList is null, so a call without
        // rewards clears what OnShowTips would pass on.
        if (_rewardItemList.Count != 0)
        {
            _rewardItemList.Clear();
        }

        if (rewardList != null)
        {
            _rewardItemList.AddRange(rewardList);
        }

        _itemCount = itemCount;
        _iconSystemId = typeId;
        _iconSourceId = itemId;
        _needCount = needCount;
        _validity = validity;

        // Item ids are config ids already. Other systems translate their own id to an item config
        // id, while _iconSourceId keeps the untranslated one.
        if (_iconSystemId == IconSystemId.Item)
        {
            _itemId = itemId;
        }
        else
        {
            _itemId = ConfigManager.Instance.IconConfig.GetIconId(_iconSystemId, itemId);
        }

        ItemConfig item = ConfigManager.Instance.Item.GetConfigById(_itemId);
        // With an unknown config, the method returns after storing state. The old icon, frame,
        // badge, count text and expiry marker stay on screen.
        if (item == null)
        {
            return;
        }

        ResourceConfig iconConfig = null;
        ResourceConfig.Resource icon = ResourceConfig.GetResource(ResourceConfig.ResourceType.Item, _itemId, out iconConfig);
        // A missing icon resource leaves the previous icon sprite and atlas in place.
        if (icon != null)
        {
            imgIcon.atlas = iconConfig.IconAtlas;
            if (_imgIconBtn != null)
            {
                _imgIconBtn.normalSprite = icon.iconSprite;
            }
            else
            {
                imgIcon.spriteName = icon.iconSprite;
            }
        }

        int itemType = item.ItemType;
        GlobalSetting g = ConfigManager.Instance.GlobalSetting.GetConfigById(1);
        // The frame resource type is chosen per item type from global setting 1. Within that type,
        // the item's rank selects the frame.
        ResourceConfig.ResourceType iconType = (ResourceConfig.ResourceType)g.GetItemFrameResourceType(itemType);
        ResourceConfig iconConfigBorder = null;
        ResourceConfig.Resource iconBorder = ResourceConfig.GetResource(iconType, item.ItemRank, out iconConfigBorder);
        if (iconBorder != null)
        {
            imgBorder.atlas = iconConfigBorder.IconAtlas;
            // For item type 1 the frame sprite comes from the character chip sprites instead of
            // the rank frame. The rank frame's atlas is still applied first.
            if (itemType == 1)
            {
                SetCharacterBroder(item);
            }
            else
            {
                if (_imgBorderBtn != null)
                {
                    _imgBorderBtn.normalSprite = iconBorder.iconSprite;
                }
                else
                {
                    imgBorder.spriteName = iconBorder.iconSprite;
                }
            }
        }

        // The type badge appears only for Item-system icons whose badge resource has a non-empty
        // sprite name. Every other case hides it.
        if (_iconSystemId == IconSystemId.Item)
        {
            ResourceConfig typeIconConfig = null;
            ResourceConfig.Resource typeIconRes = ResourceConfig.GetResource(ResourceConfig.ResourceType.ItemType, item.ItemType, out typeIconConfig);
            if (typeIconRes != null && !string.IsNullOrEmpty(typeIconRes.iconSprite))
            {
                typeIcon.gameObject.SetActive(true);

                typeIcon.atlas = typeIconConfig.IconAtlas;
                typeIcon.spriteName = typeIconRes.iconSprite;
            }
            else
            {
                typeIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            typeIcon.gameObject.SetActive(false);
        }

        if (type != ItemIconType.Simple && labCount != null)
        {
            StringBuilder sb = Global.defaultStringBuilder;
            sb.Clear();
            sb.AppendNumber(_itemCount);
            // With a need count, the label reads owned/need. For example, 3 owned of 5 needed
            // shows "3/5" in the locked color, and 5 of 5 shows it in the unlocked color.
            if (_needCount > 0)
            {
                sb.Append("/").AppendNumber(_needCount);
                labCount.color = (_itemCount >= _needCount) ? Global.UNLOCKED_COLOR : Global.LOCKED_COLOR;
                labCount.text = sb.ToString();
            }
            else
            {
                // Without a need count, the number is inserted into localized format 2004 and
                // colored as unlocked only when at least one is owned.
                string numStr = sb.ToString();
                labCount.color = (_itemCount > 0) ? Global.UNLOCKED_COLOR : Global.LOCKED_COLOR;
                labCount.text = string.Format(LanUtil.GetLanStr(2004), numStr);
            }
        }

        if (validityRoot != null)
        {
            validityRoot.SetActive(_validity > 0);
        }
    }

    /// <summary>
    /// A characterId of 0 means no character is tied to the item, and the first chip sprite is
    /// used. Otherwise the character's GrowthLevel indexes the chip array, so every GrowthLevel
    /// must be a valid index there.
    /// </summary>
    private void SetCharacterBroder(ItemConfig _config)
    {
        ConfigManager config = ConfigManager.Instance;
        int characterId = config.Character.GetSoulPieceCharacterId(_config.ItemID);

        int level = 0;
        if (characterId == 0)
        {
            level = 0;
        }
        else
        {
            CharacterConfig characterConfig = config.Character.GetConfigById(characterId);
            level = characterConfig.GrowthLevel;
        }

        if (_imgBorderBtn != null)
        {
            _imgBorderBtn.normalSprite = Global.CharacterItemChipSprites[level];
        }
        else
        {
            imgBorder.spriteName = Global.CharacterItemChipSprites[level];
        }
    }

	/// <summary>
	/// Shows the icon of nomalItemId while keeping itemId as the true item id.
	/// </summary>
	/// <param name="itemId">Origin input item id</param>
	/// <param name="nomalItemId">Item id whose icon is shown</param>
	public void SetItemByNomal(int itemId, int nomalItemId, int itemCount = 0, int needCount = 0, List<RewardItem> rewardList = null, int validity = 0)
	{
		if (_rewardItemList.Count != 0)
		{
			_rewardItemList.Clear();
		}

		if (rewardList != null)
		{
			_rewardItemList.AddRange(rewardList);
		}

        // The caller's id is kept as the true id, while painting, tips and the config lookup all
        // use nomalItemId.
        _trueItemId = itemId;
        _itemCount = itemCount;
        _needCount = needCount;
        _itemId = nomalItemId;
        _iconSourceId = nomalItemId;
        _validity = validity;

		ItemConfig item = ConfigManager.Instance.Item.GetConfigById(_itemId);
        if (item == null)
        {
            return;
        }

        ResourceConfig iconConfig = null;
        ResourceConfig.Resource icon = ResourceConfig.GetResource(ResourceConfig.ResourceType.Item, _itemId, out iconConfig);
        // This checks icon, as SetItem does.
        if (icon != null)
        {
            imgIcon.atlas = iconConfig.IconAtlas;
            if (_imgIconBtn != null)
            {
                _imgIconBtn.normalSprite = icon.iconSprite;
            }
            else
            {
                imgIcon.spriteName = icon.iconSprite;
            }
        }

        int itemType = item.ItemType;
        GlobalSetting g = ConfigManager.Instance.GlobalSetting.GetConfigById(1);
        ResourceConfig.ResourceType iconType = (ResourceConfig.ResourceType)g.GetItemFrameResourceType(itemType);
        ResourceConfig iconConfigBorder = null;
        ResourceConfig.Resource iconBorder = ResourceConfig.GetResource(iconType, item.ItemRank, out iconConfigBorder);
        // Unlike SetItem, there is no item-type-1 case here. The frame always comes from the rank
        // resource.
        if (iconBorder != null)
        {
            imgBorder.atlas = iconConfigBorder.IconAtlas;
            if (_imgBorderBtn != null)
            {
                _imgBorderBtn.normalSprite = iconBorder.iconSprite;
            }
            else
            {
                imgBorder.spriteName = iconBorder.iconSprite;
            }
        }

        if (_iconSystemId == IconSystemId.Item)
        {
            ResourceConfig typeIconConfig = null;
            ResourceConfig.Resource typeIconRes = ResourceConfig.GetResource(ResourceConfig.ResourceType.ItemType, item.ItemType, out typeIconConfig);
            if (typeIconRes != null && !string.IsNullOrEmpty(typeIconRes.iconSprite))
            {
                typeIcon.gameObject.SetActive(true);

                typeIcon.atlas = typeIconConfig.IconAtlas;
                typeIcon.spriteName = typeIconRes.iconSprite;
            }
            else
            {
                typeIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            typeIcon.gameObject.SetActive(false);
        }

        // The count label follows the same owned/need rules as SetItem.
        if (type != ItemIconType.Simple && labCount != null)
        {
            StringBuilder sb = Global.defaultStringBuilder;
            sb.Clear();
            sb.AppendNumber(_itemCount);
            if (_needCount > 0)
            {
                sb.Append("/").AppendNumber(_needCount);
                labCount.color = (_itemCount >= _needCount) ? Global.UNLOCKED_COLOR : Global.LOCKED_COLOR;
                labCount.text = sb.ToString();
            }
            else
            {
                string numStr = sb.ToString();
                labCount.color = (_itemCount > 0) ? Global.UNLOCKED_COLOR : Global.LOCKED_COLOR;
                labCount.text = string.Format(LanUtil.GetLanStr(2004), numStr);
            }
        }

        if (validityRoot != null)
        {
            validityRoot.SetActive(_validity > 0);
        }
	}        

	public void SetItemEx(int itemId)
	{
		SetItemEx(itemId, 0);
	}

	/// <summary>
	/// Reads the owned count from ItemUtil and shows it as an Item-system icon without reward data.
	/// </summary>
	public void SetItemEx(int itemId, int needCount, int validity = 0)
	{
		int itemCount = ItemUtil.GetItemCount(itemId);
		SetItem(IconSystemId.Item, itemId, itemCount, needCount, null, validity);
	}

    /// <summary>
    /// Only the icon sprite is desaturated. The frame, badge and label keep their normal material.
    /// </summary>
    public void SetDesaturate(bool isDesaturate)
    {
        imgIcon.CustomMaterial = isDesaturate ? UIManager.Instance.DesaturateMaterial : null;
    }

    /// <summary>
    /// The reward list is passed only for SimpleRewardListTips. The panel receives _itemId, which
    /// is the displayed, possibly mapped id.
    /// </summary>
    public void OnShowTips()
    {
        List<RewardItem> itemList = null;
        if (tipsType == ItemTipsType.SimpleRewardListTips)
        {
            itemList = _rewardItemList;
        }
        ShowTipsPanel(tipsType, _itemId, _validity, itemList);
    }

    /// <summary>
    /// Refreshes the count from the item manager and passes the id last given back with the stored system id.
    /// For non-Item systems, that id is the unmapped system-side id, so it is mapped only once.
    /// </summary>
    public void UpdateItem()
    {
        // Missing item info counts as zero. The need count and validity carry over, but the reward
        // list is cleared because null is passed.
        ItemInfo itemInfo = GameManager.Instance.ItemMgr.GetItemInfo(_itemId);
        int count = (itemInfo != null) ? itemInfo.ItemCount : 0;
        SetItem(_iconSystemId, _iconSourceId, count, _needCount, null, _validity);
    }

    /// <summary>
    /// Maps the tips type to a panel. Any unlisted type gives PanelType.None, which is still handed
    /// to OpenPanel.
    /// </summary>
    public static void ShowTipsPanel(ItemTipsType tipsType, int itemId, int validity = 0, List<RewardItem> itemList = null)
    {
        PanelType panelType = PanelType.None;
        switch (tipsType)
        {
            case ItemTipsType.SimpleTips:
                panelType = PanelType.SimpleItemTipsPanel;
                break;
            case ItemTipsType.DetailTips:
                panelType = PanelType.ItemTipPanel;
                break;
            case ItemTipsType.SpecialTips:
                panelType = PanelType.SpecialItemTipsPanel;
                break;
            case ItemTipsType.GirlItemTips:
                panelType = PanelType.GirlItemTipPanel;
                break;
            case ItemTipsType.BagItemTips:
                panelType = PanelType.BagItemTipsPanel;
                break;
            case ItemTipsType.SimpleRewardListTips:
                panelType = PanelType.TotalRewardTipsPanel;
                break;
            case ItemTipsType.BuyTips:
                panelType = PanelType.BuyTipsPanel;
                break;
            default:
                panelType = PanelType.None;
                break;
        }

        UIManager uiMgr = UIManager.Instance;
        // The reward list panel takes no item id. A null or empty list opens nothing and only logs
        // a warning in debug builds.
        if (panelType == PanelType.TotalRewardTipsPanel)
        {
            if (itemList == null || itemList.Count == 0)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning(string.Format("Attach rewardList can't be null or empty when tipsType is SimpleRewardListTips", tipsType));
                }
            }
            else
            {
                // Init runs only when OpenPanel reports success, and it receives the list passed
                // in by the caller.
                if (uiMgr.OpenPanel(PanelType.TotalRewardTipsPanel, false))
                {
                    TotalRewardPanel panel = uiMgr.GetPanel(PanelType.TotalRewardTipsPanel).GetComponent<TotalRewardPanel>();
                    panel.Init(itemList, null);
                }
            }
        }
        else
        {
            uiMgr.OpenPanel(panelType, false, new ItemTipsParam(itemId, validity));
        }
    }

    #endregion
}
