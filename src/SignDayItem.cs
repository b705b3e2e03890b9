/*
 * Shows one day of a sign-in calendar. UpdateData marks the day as signed or as next to sign from
 * SignMgr's count, plays the sign effect on the day just signed, and fills the reward icon and VIP
 * tag from the sign-in config for the given month. A click shows the reward's tips.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignDayItem : MonoBehaviour
{
    public ItemIconInfo rewardItemIcon; //奖励物品图标
    public UILabel labDay; //日期
    public UISprite imgNextSign; //下个该签到
    public UISprite imgSigned; //已签到
    public GameObject vipTagObj; //vip tag
    public UILabel labVipLv; //vip 等级
    public UILabel labVipRewardMultiply; // vip 多倍

    public EventDelegate signEffect; //签到特效
    
    private int _rewardId;
    
    public void UpdateData(int month, int day, bool isSign)
    {
        SignMgr signMgr = Singleton<GameManager>.Instance.Sign;
        labDay.text = string.Format(LanUtil.GetLanStr(2703), day);
        // Days 1 through SignedDays count as signed. With SignedDays 5 and no sign-in today, day 6
        // gets the next-sign marker.
        imgSigned.gameObject.SetActive(signMgr.SignedDays >= day); //已签
        imgNextSign.gameObject.SetActive(!signMgr.IsSignedToday && signMgr.SignedDays + 1 == day); //下一次签到
        // The effect plays only when the caller passes isSign and this day equals SignedDays.
        if (isSign && signMgr.SignedDays == day)
        {
            if (signEffect != null)
            {
                signEffect.Execute();
            }
        }

        //更新物品信息
        SignInConfig config = Singleton<ConfigManager>.Instance.SignConfig.GetConfigById(day);
        SignRewardItem rewardItem = config.GetCurMonthReward(month);
        _rewardId = rewardItem.itemId;
        rewardItemIcon.SetItem(_rewardId, rewardItem.itemCount, (List<RewardItem>)null, 0);
        // A vipLv of 0 hides the VIP tag. Any other level is formatted into the label.
        if (rewardItem.vipLv == 0)
        {
            vipTagObj.SetActive(false);
        }
        else
        {
            vipTagObj.SetActive(true);
            labVipLv.text = string.Format(LanUtil.GetLanStr(2708), rewardItem.vipLv);
            labVipRewardMultiply.text = LanUtil.GetLanStr(2709);
        }
    }

    //显示提示
    private void OnClick()
    {
        ItemIconInfo.ShowTipsPanel(ItemTipsType.SimpleTips, _rewardId, 0, null);
    }
}
