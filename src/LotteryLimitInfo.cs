using UnityEngine;

/// <summary>
/// Shows how many draws of one soul draw type are left today; hidden when the type has no daily
/// limit.
/// </summary>
public class LotteryLimitInfo : MonoBehaviour
{
    public UILabel labLimit;

    public void Init(LotteryType type)
    {
        LotteryMgr.LotteryCostInfo costInfo = GameManager.Instance.Lottery.GetLotteryCostInfo(type);
        // A dayLimitTimes of 0 means the server set no limit.
        bool hasLimit = costInfo.dayLimitTimes > 0;
        gameObject.SetActive(hasLimit);
        if (!hasLimit)
        {
            return;
        }

        int leftTimes = Mathf.Max(0, costInfo.dayLimitTimes - costInfo.todayTime);
        labLimit.text = string.Format("{0}/{1}", leftTimes, costInfo.dayLimitTimes);
    }
}
