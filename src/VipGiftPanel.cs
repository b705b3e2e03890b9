/*
 * Shows the gift for one VIP level, which arrives as an int when the panel opens. It fills a
 * title, one icon per gift item from VipLevelConfig, an optional 3D title preview and the claim
 * state. Icons are pooled in _itemList starting from the template: each open clones only the
 * shortfall, hides extras and names icons by index so the grid's custom sort keeps config order.
 * Closing the panel returns the preview to ActorResourceManager. OnGetGift sends a claim only when
 * VipMgr reports the gift unclaimed.
 */
using UnityEngine;
using System.Collections.Generic;

// VIP奖励礼包面板
[RequireComponent(typeof(OpenClosePanel))]
public class VipGiftPanel : MonoBehaviour
{
    public UILabel titleLab;
    public UIGrid grid;

    public ItemIconInfo templateItem;
    public GameObject waitGiftObj; // 还没有领取
    public GameObject canGiftObj; // 可以领取状态
    public GameObject receviedGiftObj; // 已经领取过状态

    public UIButton getGiftBtn;
    public Transform titlePos; // 称号的位置

    /// <summary>
    /// Set from the open parameter and used by every config lookup and claim check.
    /// </summary>
    private int _vipLv;
    /// <summary>
    /// Holds the spawned preview; null means there is nothing to remove on close.
    /// </summary>
    public Transform titlePrew; // 称号模型

    /// <summary>
    /// The template is entry 0, so the template object itself shows the first gift item.
    /// </summary>
    private List<ItemIconInfo> _itemList = new List<ItemIconInfo>();
    private OpenClosePanel _openClose;

    // Use this for initialization
    void Awake()
    {
        // An early return here skips the open and close subscriptions, so the panel is never
        // filled.
        if (titleLab == null || grid == null || templateItem == null
            || waitGiftObj == null || canGiftObj == null || receviedGiftObj == null
            || getGiftBtn == null
            )
        {
            if (Global.DEBUG)
                Debug.LogWarning("VipGiftPanel bind error");
            return;
        }

        _openClose = GetComponent<OpenClosePanel>();
        _openClose.OnOpenStartEvent += OnOpenStart;
        _openClose.OnCloseStartEvent += RemovePreviewTitle;

        // Seeding the pool with the template means UpdateGift clones only for the second item
        // onward.
        _itemList.Add(templateItem);

        grid.sorting = UIGrid.Sorting.Custom;
        grid.onCustomSort = SortItem;
    }

    void OnOpenStart(object param)
    {
        // param must be a boxed int; unboxing any other type throws InvalidCastException.
        _vipLv = (int)param;
        UpdateGift();
    }

    void Distory()
    {
        if (_openClose != null)
        {
            _openClose.OnCloseStartEvent -= RemovePreviewTitle;
        }
    }



    void UpdateGift()
    {

        VipLevelConfig vipConfig = Singleton<ConfigManager>.Instance.VipLevelConfig.GetConfigById(_vipLv);

        titleLab.text = LanUtil.GetLanStr(vipConfig.GiftTitle);

        // With 1 pooled icon and 4 gift items, count is 3 and three clones are made.
        if (_itemList.Count < vipConfig.GiftItem.Length)
        {
            int count = vipConfig.GiftItem.Length - _itemList.Count;
            Transform tempTrans = templateItem.transform;
            Transform parentTrans = grid.transform;
            for (int i = 0; i < count; i++)
            {
                ItemIconInfo item = GameObject.Instantiate(templateItem, tempTrans.position, tempTrans.rotation) as ItemIconInfo;
                Transform itemTrans = item.transform;
                // Setting parent keeps the world transform, so scale is reset to one and rotation
                // is copied from the template's local rotation.
                itemTrans.parent = parentTrans;
                itemTrans.localScale = Vector3.one;
                itemTrans.localRotation = tempTrans.localRotation;

                _itemList.Add(item);
            }
        }

        for (int i = 0; i < _itemList.Count; i++)
        {
            ItemIconInfo item = _itemList[i];

            if (i < vipConfig.GiftItem.Length)
            {
                item.gameObject.SetActive(true);
                Gift gift = vipConfig.GiftItem[i];
                item.SetItem(gift.id, gift.count);
            }
            else
            {
                item.gameObject.SetActive(false);
            }

            // SortItem parses these names with Convert.ToInt32, so they must stay numeric.
            item.name = i.ToString(); // 排序用
        }
        grid.Reposition();

        // A new preview replaces the titlePrew reference; it is only returned to the pool when the
        // panel closes.
        if (_vipLv > 15 || vipConfig.VipTitle != 0)
        {
            SpawanPreviewTitle(vipConfig.VipTitle, titlePos.position);
        }

        UpdateGiftState();
    }
    // 移除掉模型
    void RemovePreviewTitle()
    {
        if (titlePrew == null)
            return;

        // Undoes the NGUI layer and 110 scale set by SpawanPreviewTitle before the object goes
        // back to ActorResourceManager.
        titlePrew.gameObject.layer = LayerMask.NameToLayer("Default"); // 改变显示,使得是3D的
        titlePrew.localScale = new Vector3(320f, 320f, 320f);

        ActorResourceManager actorResMgr = Singleton<ActorResourceManager>.Instance;
        actorResMgr.DespawnEx(titlePrew, 1f);
        titlePrew = null;
    }

    void SpawanPreviewTitle(int titleId, Vector3 pos)
    {
        ActorResourceManager actorResMgr = Singleton<ActorResourceManager>.Instance;
        // Title id leads to resource id, which leads to the prefab; the preview is spawned under
        // titlePos.
        int resourceId = TitleMgr.GetTitleConfig(titleId).ResourceID;
        ActorSpecialConfig.Config config = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.title, resourceId);
        titlePrew = actorResMgr.Spawn(config.actorPrefab, pos, Quaternion.identity, titlePos, true);
        titlePrew.gameObject.layer = LayerMask.NameToLayer("NGUI"); // 改变显示,使得是NGUI的
        titlePrew.localScale = new Vector3(110f, 110f, 110f);
    }


    // 更新领取状态
    public void UpdateGiftState()
    {
        VipMgr vipMgr = Singleton<GameManager>.Instance.VipMgr;

        // The three state objects are mutually exclusive, and the button is enabled only in the
        // claimable case.
        if (vipMgr.CurVipLv < _vipLv)// 条件还未达成,不可领取
        {
            waitGiftObj.SetActive(true);
            canGiftObj.SetActive(false);
            receviedGiftObj.SetActive(false);
            getGiftBtn.isEnabled = false;
        }
        else
        {
            waitGiftObj.SetActive(false);
            if (vipMgr.CheckVipGiftGetted(_vipLv))// 是否領取过
            {
                canGiftObj.SetActive(false);
                receviedGiftObj.SetActive(true);
                getGiftBtn.isEnabled = false;
            }
            else
            {
                canGiftObj.SetActive(true);
                receviedGiftObj.SetActive(false);
                getGiftBtn.isEnabled = true;
            }
        }
    }

    // 用于排序物品
    static int SortItem(Transform a, Transform b)
    {
        // Compares numbers, not strings, so "10" sorts after "9" instead of before "2".
        int aValue = System.Convert.ToInt32(a.name);
        int bValue = System.Convert.ToInt32(b.name);
        return aValue.CompareTo(bValue);
    }

    public int VipLv
    {
        get
        {
            return _vipLv;
        }
    }

    /// <summary>
    /// Only sends the request. The claim state display is not changed here; UpdateGiftState reads
    /// VipMgr again on each call.
    /// </summary>
    public void OnGetGift()
    {
        VipMgr vipMgr = Singleton<GameManager>.Instance.VipMgr;
        if (!vipMgr.CheckVipGiftGetted(_vipLv))// 是否領取过
        {
            vipMgr.ReqGetVipReward(_vipLv);
        }
    }
}
