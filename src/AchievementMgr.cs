using System.Collections.Generic;

/// <summary>
/// 成就: the player's achievements as the server keeps them (status and progress by id), and the
/// claim of a finished one's reward.
/// </summary>
public class AchievementMgr : GameSystem
{
    public event Callback<int> OnAchievementChangedEvent;

    private Dictionary<int, AchievementInfo> _achievementDic = new Dictionary<int, AchievementInfo>();

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResAchievementInfosMessage += ResAchievementInfos;
        protocol.OnResAchievementInfoMessage += ResAchievementInfo;
    }

    public override void OnLogin(bool isInit)
    {
        if (isInit == false)
            return;
        _achievementDic.Clear();
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResAchievementInfosMessage -= ResAchievementInfos;
            protocol.OnResAchievementInfoMessage -= ResAchievementInfo;
        }
    }

    /// <summary>
    /// The ids of the player's achievements, ascending.
    /// </summary>
    public List<int> GetAchievementIds()
    {
        List<int> ids = new List<int>(_achievementDic.Keys);
        ids.Sort();
        return ids;
    }

    /// <summary>
    /// An achievement the server has not sent is not finished.
    /// </summary>
    public AchievementInfo GetAchievementInfo(int id)
    {
        AchievementInfo info;
        if (!_achievementDic.TryGetValue(id, out info))
        {
            info = new AchievementInfo();
            info.Id = id;
        }
        return info;
    }

    public AchievementRewardCheck CanReward(int id)
    {
        CondtionRewardMissionStatus status = (CondtionRewardMissionStatus)GetAchievementInfo(id).Status;
        if (status == CondtionRewardMissionStatus.Finished)
            return AchievementRewardCheck.Success;
        if (status == CondtionRewardMissionStatus.Rewarded)
            return AchievementRewardCheck.Rewarded;
        return AchievementRewardCheck.NotFinish;
    }

    /// <summary>
    /// Claims a finished achievement's reward; answered with ResAchievementInfoMessage.
    /// </summary>
    public void ReqAchievementRewardMsg(int id)
    {
        ReqAchievementRewardMessage message = new ReqAchievementRewardMessage();
        message.Id = id;
        Singleton<UnityNetWork>.Instance.SendMessage(message);
    }

    #region Net
    private void ResAchievementInfos(Message msg)
    {
        ResAchievementInfosMessage message = msg as ResAchievementInfosMessage;
        _achievementDic.Clear();
        for (int i = 0; i < message.AchievementList.Count; i++)
        {
            AchievementInfo info = message.AchievementList[i];
            _achievementDic[info.Id] = info;
        }
        // The achievements have no open level: the list opens them.
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Achievement, true);
    }

    private void ResAchievementInfo(Message msg)
    {
        ResAchievementInfoMessage message = msg as ResAchievementInfoMessage;
        _achievementDic[message.Info.Id] = message.Info;
        if (OnAchievementChangedEvent != null)
            OnAchievementChangedEvent(message.Info.Id);
    }
    #endregion
}
