/*
 * Renders one day row of the reward list: a description, an optional knife-skin or title showcase,
 * a pooled grid of reward icons, and buttons driven by the day's reward state. InitReward fills
 * the row from a ChrageInfo and must run before UpdateRewardStatus or a claim, because both read
 * the stored info. A claim first checks for a full bag. It then plays the effect, blocks input
 * with a mask panel and sends the exchange request. After effectTime, a timer opens the reward
 * panel with the day's items and removes the mask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class newContinueChargeDayItem : MonoBehaviour
{





    public UIWidget titleAndKnifeWideget;
    public Vector3 titlePos;/*在为称号时的位置*/
    public Vector3 knifePos;/*在为刀皮时的位置*/
    public Vector3 normalPos;/*在为感叹号时的位置*/
    public UIPanel titleAndKnife;
    public Vector4 titleVector4;/*称号区域*/
    public Vector4 knifeVector4;/*刀皮区域*/
    public Vector4 normalVector4;/*感叹号区域*/
    public GameObject title;
    public GameObject knife;
    private TimerEvent _effectTimer;
    private ChrageInfo curInfo;
    public UILabel titleLab;
    public UIButton rewardBtn;
    public GameObject guoqiBtn;
    public CampLinkGroup linkGroup;
    public OneTimeEffect rewardedEffect;
    public float effectTime;
    public GameObject timeYuLan;
    RewardPanel _rewardPanel;
    List<RewardItem> _rewardedItemList = new List<RewardItem>();
    public GameObject rewardedObj;
    public UIScrollView scrollView;
    public UIGrid rewardGrid;
    public newContinueChargeDayItemIcon rewardIcon;
    List<newContinueChargeDayItemIcon> _rewardList = new List<newContinueChargeDayItemIcon>();
    public UILabel knifeNameLabel;
    public UISprite knifeSprite;
    public UISprite titleNameicon;
    public GameObject titlespr;
    public GameObject specialTitlespr;
    public UIButton titleBtn;

    /// <summary>
    /// If any listed reference is unbound, only a warning is logged and neither button gets a click
    /// handler.
    /// </summary>
    void Awake()
    {
        if (knife == null || title == null || titleAndKnife==null || titleAndKnifeWideget==null
            || titleLab == null || rewardBtn == null || guoqiBtn == null || linkGroup == null || rewardedObj == null || scrollView==null
            || rewardGrid==null || rewardIcon==null || titlespr == null || specialTitlespr == null || titleBtn == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("newContinueChargeDayItem bind error");
            }
            return;
        }
        EventDelegate.Add(rewardBtn.onClick, OnGetReward);
        EventDelegate.Add(titleBtn.onClick, ShowTitlePreviw);
    }


    /// <summary>
    /// Parsed from the title id in InitReward; ShowTitlePreviw acts only when it is above zero.
    /// </summary>
    private int titleId;
    /// <summary>
    /// Hands the id to a TitleItemInfo on the button's object, if one is attached, and opens its
    /// title panel.
    /// </summary>
    private void ShowTitlePreviw()
    {
        TitleItemInfo curitem = titleBtn.gameObject.transform.GetComponent<TitleItemInfo>();
        if(curitem!=null && titleId>0)
        {
            curitem.TitleId = this.titleId;
            curitem.ShowTitlePanel();
        }
    }

    /// <summary>
    /// If GetFullItemAfterReward reports an item for this day's rewards, a tip naming that item is
    /// shown and nothing else happens. Otherwise any pending effect timer is canceled so only one
    /// ShowRewardPanel is scheduled.
    /// </summary>
    void OnGetReward()
    {
        CampSpecialMgr gmr = GameManager.Instance.CampSpecialMgr;
        CampVoExtend vo = gmr.GetCampVo(curInfo.Id, curInfo.MainGroup, curInfo.SubGrop);

        ItemInfo fullBagItem = CampSpecialMgr.GetFullItemAfterReward(vo.GetRewardItemList());
        if (fullBagItem != null)
        {
            ItemConfig config= Singleton<ConfigManager>.Instance.Item.GetConfigById(fullBagItem.ItemId);
            string content = string.Format(LanUtil.GetLanStr(129381), LanUtil.GetLanStr(config.ItemName));
            Singleton<AlertMgr>.Instance.OpenSimpleTips(content);
            return;
        }


        if (_effectTimer != null)
        {
            _effectTimer.Cancel();
            _effectTimer = null;
        }
        rewardedEffect.ForcePlayEffect();
        // ShowRewardPanel closes the input mask opened on the next line, so mask and timer stay
        // paired even if the reward panel fails to open.
        _effectTimer = TimerEventMgr.Instance.Add(effectTime, ShowRewardPanel);
        UIManager.Instance.OpenPanel(PanelType.InputMaskPanel, false);
        gmr.ReqExchange(curInfo.Id);
    }

    public int Day
    {
        get
        {
            return _day;
        }
    }

    int _day;


    /// <summary>
    /// A null info leaves the row untouched. The showcase first resets to normalPos; a knife id
    /// then takes priority over a title id, and with neither, both showcases hide and the normal
    /// clip region is used. Type 1 and Type 2 each show one of the two title backgrounds; any other
    /// type leaves both as they were.
    /// </summary>
    public void InitReward(ChrageInfo info)
    {
        if (info == null) return;
        // clear
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
        titleAndKnife.gameObject.transform.localPosition = normalPos;
        curInfo = info;
        titleLab.text = info.Des;
        // The panel matches rows to reward states and to its CanReward day through this value.
        _day = info.Id;
        if(info.Type==1) /*改变标题的颜色或者背景框*/
        {
            titlespr.SetActive(true);
            specialTitlespr.SetActive(false);
        }
        else if(info.Type==2)
        {
            titlespr.SetActive(false);
            specialTitlespr.SetActive(true);
        }

        if (info.SpecialKnifeId != string.Empty)
        {
            KnifeMgr km = GameManager.Instance.KnifeMgr;
            knife.SetActive(true);
            title.SetActive(false);
            // Clip region, position and widget height come from knifeVector4 and knifePos. The
            // height is w cast to int and truncated, so a w of 120.7 gives 120.
            titleAndKnife.baseClipRegion=knifeVector4;
            titleAndKnife.clipOffset = Vector2.zero;
            titleAndKnife.gameObject.transform.localPosition = knifePos;
            titleAndKnifeWideget.height = (int)knifeVector4.w;
            int slid = int.Parse(info.SpecialKnifeId);
            KnifeSkinConfig knifeSkinConfig = KnifeMgr.GetKnifeSkinConfig(slid);
            ResourceConfig config=null;
            ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Knife, knifeSkinConfig.Modlespr, out config);
          
                // The sprite changes only when the lookup returns a config; the name label is set
                // either way.
                if (config != null)
                {
                    knifeSprite.atlas = config.IconAtlas;
                    knifeSprite.spriteName = resource.iconSprite;
                }
            knifeNameLabel.text = LanUtil.GetLanStr(knifeSkinConfig.Name);
        }
        else if (info.SpecialZhenLingId != string.Empty)
        {
            title.SetActive(true);
            knife.SetActive(false);
            titleAndKnife.baseClipRegion = titleVector4;
            titleAndKnife.gameObject.transform.localPosition = this.titlePos;
            titleAndKnifeWideget.height = (int)titleVector4.w;
            titleAndKnife.clipOffset = Vector2.zero;
            titleId = int.Parse(info.SpecialZhenLingId);
            ResourceConfig config = null;
            TitleConfig titleConfig= TitleMgr.GetTitleConfig(titleId);

            ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, titleConfig.ShowID, out config);
            // The title icon changes only when the resource has a sprite name.
            if(!string.IsNullOrEmpty(resource.iconSprite))
            {
                titleNameicon.atlas = config.IconAtlas;
                titleNameicon.spriteName = resource.iconSprite;
            }
            
        }
        else
        {
            title.SetActive(false);
            knife.SetActive(false);
            titleAndKnife.baseClipRegion = normalVector4;
            titleAndKnife.gameObject.transform.localPosition = normalPos;
            titleAndKnifeWideget.height = (int)normalVector4.w;
        }
        // Icon pool: surplus icons are hidden, missing ones are created, then the first rc are
        // shown and filled in order. For example, 4 pooled icons and 2 rewards hide icons 2 and 3
        // and refill 0 and 1.
        List<CampBaseReward> rewardList = info.RewardInfo;
        int i = 0;
        int rc = rewardList.Count;
        if (_rewardList.Count > rc)
        {
            for (int j = rc; j < _rewardList.Count; j++)
            {
                _rewardList[j].gameObject.SetActive(false);
            }
        }

        if (_rewardList.Count < rc)
        {
            for (int j = _rewardList.Count; j < rc; j++)
            {
                // GetItemIcon appends to _rewardList itself, so the returned icon is not needed
                // here.
                newContinueChargeDayItemIcon itemIcon = GetItemIcon(j);
            }


        }

        for (; i < rc; i++)
        {
            _rewardList[i].gameObject.SetActive(true);
            _rewardList[i].UpdateItem(rewardList[i].ItemInfo);
        }
        // Runs after every icon is activated and filled, so the layout reflects the current reward
        // count.
        rewardGrid.Reposition();

    }

    /// <summary>
    /// Always clones a new icon from rewardIcon under rewardGrid with the template's local scale
    /// and position. The clone is named by index and appended to the pool.
    /// </summary>
    newContinueChargeDayItemIcon GetItemIcon(int index)
    {


        newContinueChargeDayItemIcon item = null;
        Transform t = rewardIcon.transform;
        item = Instantiate(rewardIcon, t.position, t.rotation) as newContinueChargeDayItemIcon;
        item.transform.parent = rewardGrid.transform;
        item.transform.localScale = t.localScale;
        item.transform.localPosition = t.localPosition;
        item.name = index.ToString();
        _rewardList.Add(item);
        item.gameObject.SetActive(true);
        return item;
    }

    /// <summary>
    /// Link-group visibility follows the stored curInfo.RewardState, while the buttons follow the
    /// status argument. Each known state shows at most one of the claim button, the rewarded
    /// marker, guoqiBtn and timeYuLan; UnReach shows none of them, and an unlisted state leaves
    /// them unchanged.
    /// </summary>
    public void UpdateRewardStatus(CampRewardState status)
    {
        if (linkGroup != null)
        {
            if (curInfo.RewardState == CampRewardState.UnReach)
            {
                linkGroup.gameObject.SetActive(true);
                linkGroup.Init(curInfo.TargetSystem);
            }
            else
            {
                linkGroup.gameObject.SetActive(false);
            }
        }

        if (status == CampRewardState.Reached)
        {
            rewardedObj.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(true);
            guoqiBtn.SetActive(false);
            timeYuLan.SetActive(false);
        }
        else if (status == CampRewardState.Rewarded)
        {
            rewardBtn.gameObject.SetActive(false);
            rewardedObj.gameObject.SetActive(true);
            guoqiBtn.SetActive(false);
            timeYuLan.SetActive(false);
        }
        else if (status == CampRewardState.UnReach)
        {
            rewardedObj.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(false);
            guoqiBtn.SetActive(false);
            timeYuLan.SetActive(false);
        }
        else if (status == CampRewardState.OverDue)
        {
            rewardedObj.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(false);
            guoqiBtn.SetActive(true);
            timeYuLan.SetActive(false);
        }
        else if (status == CampRewardState.TimeNotReach)
        {
            timeYuLan.SetActive(true);
            rewardedObj.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(false);
            guoqiBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the timer field first so a later claim does not cancel a finished timer. Items are
    /// copied from curInfo only if the reward panel opened, and the RewardPanel component is looked
    /// up once and then cached. The input mask is closed either way.
    /// </summary>
    private void ShowRewardPanel()
    {
        _effectTimer = null;

        UIManager mgr = UIManager.Instance;
        bool openSuccess = mgr.OpenPanel(PanelType.RewardPanel);
        if (openSuccess)
        {
            _rewardedItemList.Clear();
            for (int i = 0; i < curInfo.RewardInfo.Count; i++)
            {
                _rewardedItemList.Add(new RewardItem() { itemId = curInfo.RewardInfo[i].ItemInfo.ItemId, itemCount = curInfo.RewardInfo[i].ItemInfo.ItemCount });
            }

            if (_rewardPanel == null)
            {
                OpenClosePanel panel = mgr.GetPanel(PanelType.RewardPanel);
                if (panel != null)
                {
                    _rewardPanel = panel.GetComponent<RewardPanel>();
                }
            }

            _rewardPanel.UpdateReward(_rewardedItemList, null);
        }
        mgr.ClosePanel(PanelType.InputMaskPanel, false);
    }
}
