/*
 * Shows one exchange entry from either the regular or the special camp manager, with its cost
 * items, rewards, remaining times and an exchange button. The two Init overloads record the source
 * type and the shared ids through InitEx, and UpdateEx fills the common labels; the CampVoExtend
 * path also rewrites the times label and sets sprites. Clicking exchange first checks for a full
 * item, asks for confirmation when the cost is a single entry of item id 4, and then sends the
 * request to the manager that matches the recorded type.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampExchangeVoItem : CampBaseItem {

    public UILabel labelCampName;
    public UILabel labelCampDescribe;
    public UIButton btnExchange;
    public UILabel labelTimesLeft;
    public UILabel labelState;
    public UISprite titleSp;
    public UISprite iconSp;
    public CampRewardItem reward;
    public CampRewardItem needItem;

    private int _costSoulCount;
    private CampTypeExtend type;
    void Awake()
    {
        if (btnExchange == null || labelTimesLeft == null || labelState == null )
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampExchangeVoItem component not bind!");
            }
        }  
        EventDelegate.Add(btnExchange.onClick, OnExchange);
    }

    public override void Init(CampVo campVo)
    {
        // None routes OnExchange and GetReward through CampMgr; only newDiscountGift from the
        // extended data routes them through CampSpecialMgr.
        type = CampTypeExtend.None;
        InitEx(campVo.Id, campVo.MainGroup, campVo.SubGroup, campVo.Name, campVo.Describe);
        UpdateInfo(campVo);
    }

    public override void Init(CampVoExtend campVo)
    {
        type = campVo.Type;
        InitEx(campVo.Id, campVo.MainGroup, campVo.SubGroup, campVo.Name, campVo.Describe);
        UpdateInfo(campVo);
    }

    void InitEx(int id, int mainGroup, int subgroup, string name, string describe)
    {
        _id = id;
        _mainGroup = mainGroup;
        _group = subgroup;

        // The name and description labels are optional and are skipped when unbound.
        if (labelCampName != null)
        {
            labelCampName.text  = name;
        }
        
        if (labelCampDescribe != null)
        {
           labelCampDescribe.text = describe;
        }
        
    }

    public override void UpdateInfo(CampVoExtend campVo)
    {
        // UpdateEx sets the times label first; the lines below then overwrite it with a total and
        // rewarded format, or with text 2201 when the remaining count is negative.
        UpdateEx(campVo.GetNeedItemList(), campVo.RewardState, campVo.LeftRewardTimes, campVo.GetRewardItemList());
        string timesDesLab = LanUtil.GetLanStr(3121);
        if (campVo.LeftRewardTimes < 0)
        {
            timesDesLab = LanUtil.GetLanStr(129505);
            labelTimesLeft.text = string.Format(timesDesLab, LanUtil.GetLanStr(2201));
        }
        else
        {
            labelTimesLeft.text = string.Format(timesDesLab, campVo.TotalRewardTimes, campVo.RewardedTimes);
        }
        if (titleSp != null)
            titleSp.spriteName = campVo.Describe;
        if (iconSp != null)
            iconSp.spriteName = campVo.Ext1;
    }

    public override void UpdateInfo(CampVo campVo)
    {
        UpdateEx(campVo.GetNeedItemList(), campVo.RewardState, campVo.LeftRewardTimes, campVo.GetRewardItemList());
    }

    void UpdateEx(List<CampBaseReward> needList, CampRewardState rewardState, int  leftRewardTimes, List<CampBaseReward> rewardList)
    {
        _costSoulCount = 0;
        // _costSoulCount is set only when the cost list is exactly one entry of item id 4. For
        // example, one entry of id 4 with count 50 gives 50, while id 4 next to another item gives
        // 0.
        for (int i = 0; i < needList.Count; ++i)
        {
            var itemInfo = needList[i].ItemInfo;
            if (itemInfo.ItemId == 4 && needList.Count == 1)
            {
                _costSoulCount = itemInfo.ItemCount;
                break;
            }
        }

        bool isReach = rewardState == CampRewardState.Reached;
        btnExchange.isEnabled = isReach;

        bool isCostSoul = _costSoulCount > 0;
        string timesDesLab = isCostSoul ? LanUtil.GetLanStr(129525) : LanUtil.GetLanStr(129505);
        // A negative remaining count fills the times label with text 2201 and picks the state text
        // used when times remain, whereas a count of 0 picks the other state text.
        if (leftRewardTimes < 0)
        {
            labelTimesLeft.text = string.Format(timesDesLab, LanUtil.GetLanStr(2201));
            labelState.text = isCostSoul ? LanUtil.GetLanStr(129524) : LanUtil.GetLanStr(3937);
        }
        else
        {
            labelTimesLeft.text = string.Format(timesDesLab, leftRewardTimes);
            if (isCostSoul)
            {
                labelState.text = leftRewardTimes > 0 ? LanUtil.GetLanStr(129524) : LanUtil.GetLanStr(129526);
            }
            else
            {
                labelState.text = leftRewardTimes > 0 ? LanUtil.GetLanStr(3937) : LanUtil.GetLanStr(129507);
            }
           
        }

        if (reward != null)
        {
            reward.Init(rewardList);
        }
        if (needItem != null)
        {
            needItem.Init(needList, true);
        }
    }

    void OnExchange()
    {
        GameManager mgr = GameManager.Instance;

        ItemInfo full = null;
        // The full-item check reads the entry from the same manager that GetReward will call,
        // chosen by the recorded type.
        if (type == CampTypeExtend.newDiscountGift)
        {
            var camp = mgr.CampSpecialMgr.GetCampVo(_id);
            full = CampSpecialMgr.GetFullItemAfterReward(camp.GetRewardItemList());
        }
        else
        {
            var camp = mgr.CampMgr.GetCampVo(_id, _mainGroup, _group);
            full = CampMgr.GetFullItemAfterReward(camp.GetRewardItemList());
        }

        if (full != null)
        {
            var itemConf = ConfigManager.Instance.Item.GetConfigById(full.ItemId);
            string content = string.Format(LanUtil.GetLanStr(129381), LanUtil.GetLanStr(itemConf.ItemName));
            AlertMgr.Instance.OpenSimpleTips(content, null);
            return;
        }


        if (_costSoulCount > 0)  // 返点活动兑换扣除英雄之魂
        {
            // The cost amount is formatted into the confirmation text, and CallBack runs GetReward
            // only on a yes answer.
            AlertMgr.Instance.OpenYesOrNoPanel(
                               string.Format(LanUtil.GetLanStr(129519), _costSoulCount),
                               CallBack);
        }
        else
        {
            GetReward();
        }
    }

    void CallBack(bool yesOrNo)
    {
        if (!yesOrNo)
        {
            return;
        }
        GetReward();
    }

    private void GetReward()
    {
        // Regular entries are claimed by id plus groups, and special ones by id alone.
        if (type != CampTypeExtend.newDiscountGift)
        {
            var mgr = GameManager.Instance.CampMgr;
            mgr.ReqGetReward(_id, _mainGroup, _group);
        }
        else
        {
            var mgr = GameManager.Instance.CampSpecialMgr;
            mgr.ReqExchange(_id);
        }
    }
}
