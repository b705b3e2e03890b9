//*******************************************************
//充值排行榜管理器
//*******************************************************

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one RechargeRankInfo per ranking (recharge and consume), rebuilt from each server sync and
/// filled with ranking lists from list responses, and runs a countdown timer while any ranking is
/// open; the UI learns of changes through the Callback events.
/// </summary>
public class RechargeRankMgr : GameSystem
{
    #region 数据

    /// <summary>
    /// 排行榜逻辑类型
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// Recharge and Consume double as indexes into infoArr; Count sizes that array, and Count
        /// and All are also returned by GetOpenRankType as markers rather than indexes.
        /// </summary>
        Recharge=0,
        Consume=1,
        Count,
        All,
    }
    
    //协议内容类型
    public enum ContentType
    {
        /// <summary>
        /// These match RechargeRankBean.Type in list responses; 1 and 2 are routed to the recharge
        /// entry and every other value to the consume entry.
        /// </summary>
        RechargeOneDay = 1,//当日充值信息
        RechargeAll = 2,//累计充值
        ConsumeOneDay = 3,//当日消费信息
        ConsumeAll = 4,//累计消费
    }
    
    //活动开启类型
    public enum OpenType
    {
        Close = 0,//关闭
        Open = 1,//开启
    }

    //显示的排行榜类型
    public enum ShowType
    {
        OneDay,
        All,
    }

    /// <summary>
    /// An entry built for a closed ranking keeps empty reward lists, null ranks and unset times.
    /// </summary>
    public class RechargeRankInfo
    {
        public bool IsOpen;
        public string StartTime;//类型1时
        public string EndTime;//类型1时
        /// <summary>
        /// Lowered by 1 on each Tick and floored at 0.
        /// </summary>
        public float TodayLeftTime;//类型2时
        public RankType type;
        public List<RankingReward> DayReward=new List<RankingReward>();//类型2的
        public List<RankingReward> SumReward=new List<RankingReward>();//类型2的
        
        /// <summary>
        /// Null until a list response arrives, unless it was carried over from the previous entry
        /// during a resync.
        /// </summary>
        public RechargeRankBean DayRank;
        public RechargeRankBean SumRank;

        public RechargeRankInfo(RankType type,bool isOpen)
        {
            this.type = type;
            this.IsOpen = isOpen;
        }
    }

    private TimerEvent _timerEvent;
    private float _leftTime;
    /// <summary>
    /// Reset to 0 at the start of each sync, then raised once for each open ranking, so it ends as
    /// 0, 1 or 2.
    /// </summary>
    private int _openNum = 0;

    /// <summary>
    /// Each sync replaces both slots with new objects, so a RechargeRankInfo reference held
    /// elsewhere stops reflecting later syncs.
    /// </summary>
    private RechargeRankInfo[] infoArr=new RechargeRankInfo[(int) RankType.Count];
    
    public event Callback OnTickEvent;//计时开始事件
    public event Callback OnRechargeRankListEvent;//排行榜信息事件
    public event Callback OnRankingRewardListEvent;//排名奖励信息事件
    public event Callback OnResSyncInfoEvent;//服务器同步数据事件
    public event Callback OnRankCloseEvent;//排行榜关闭事件

    /// <summary>
    /// 开启排行榜的数量
    /// </summary>
    public int OpenNum => _openNum;

    /// <summary>
    /// 活动是否开启
    /// </summary>
    public bool IsOpen
    {
        get
        {
            // Becomes true as soon as either slot is open; the loop stops at the first open one.
            var hasOneOpen = false;
            for (int i = 0; i < this.infoArr.Length; i++)
            {
                if (this.infoArr[i].IsOpen)
                {
                    hasOneOpen = true;
                    break;
                }
            }

            return hasOneOpen;
        }
    }

    //充值排行榜是否开启
    public bool IsRechargeOpen
    {
        get
        {
            // A null slot, meaning no sync has arrived yet, counts as closed.
            var info = infoArr[(int) RankType.Recharge];
            if (info==null ||!info.IsOpen)
            {
                return false;
            }

            return true;
        }
    }

    #endregion

    #region 协议相关

    public RechargeRankMgr()
    {
        // These subscriptions are removed again in Destroy.
        var pto = Singleton<UnityNetWork>.Instance.Protocol;
        pto.OnResSyncRechargeRankMessage += ResSyncRechargeRank;
        pto.OnResRechargeRankListMessage += ResRechargeRankList;
    }

    //服务器同步信息
    //typeContentType=1 和 typeContentType=3时对结构的type 对应进行解析，type=1是可折叠开启 ，type=2 是可显示排名，客户端自行区分处理
    private void ResSyncRechargeRank(Message arg)
    {
        var info = arg as ResSyncRechargeRankMessage;

        // Reset here because each FixRankData call for an open ranking adds one.
        this._openNum = 0;
        
        // Both slots must be rebuilt before IsOpen is read below, because IsOpen reads infoArr.
        FixRankData(info.Recharge,RankType.Recharge);
        FixRankData(info.Consume,RankType.Consume);

        //设置解锁状态
        SetUnlockState(IsOpen);

        if (OnResSyncInfoEvent!=null)
        {
            OnResSyncInfoEvent();
        }
    }

    void FixRankData(RechargeRankDate data,RankType type)
    {
        // The ranking counts as open only when data.Type equals OpenType.Open (1); any other value
        // gives a closed entry without times or rewards.
        var info=new RechargeRankInfo(type,data.Type==(int)OpenType.Open);
        if (info.IsOpen)
        {
            info.StartTime = data.StartTime;
            info.EndTime = data.EndTime;
            info.TodayLeftTime = data.TodayLeftTime;

            info.DayReward.AddRange(data.GetDayReward());
            info.SumReward.AddRange(data.GetSumReward());
            
            //为了断线重连更新后不会变化
            if (infoArr[(int)type]!=null && infoArr[(int)type]!=null)
            {
                // Carries the old rank lists into the new entry, so a resync after a reconnect
                // keeps showing them until a fresh list response arrives; this happens only when
                // the new entry is open.
                info.DayRank = infoArr[(int) type].DayRank;
                info.SumRank = infoArr[(int) type].SumRank;
            }

            if (_timerEvent==null)
            {
                // Created at most once. It lasts until Tick finds nothing open or Destroy runs,
                // and the next sync with an open ranking creates it again.
                _timerEvent = Singleton<TimerEventMgr>.Instance.Add(0f, Tick, 0,1f, TimeType.Unscaled);
            }

            _openNum++;
        }

        // Stored whether open or closed, so closing a ranking discards its earlier rank lists.
        infoArr[(int)type] = info;
    }

    //排行榜信息
    private void ResRechargeRankList(Message arg)
    {
        ResRechargeRankListMessage message = arg as ResRechargeRankListMessage;
        List<RechargeRankBean> list = message.GetRankInfo();
        for (int i = 0; i < list.Count; i++)
        {
            var rankingList = list[i];
            // The raw Type is cast without a range check; any value other than 1 or 2 takes the
            // consume branch below.
            var contentType = (ContentType) rankingList.Type;
            
            if (contentType==ContentType.RechargeAll || contentType==ContentType.RechargeOneDay)
            {
                var info = infoArr[(int) RankType.Recharge];
                
                // Lists for a ranking that is closed or not yet synced are dropped, but the event
                // below still fires.
                if (info==null ||!info.IsOpen)
                {
                    if (Global.DEBUG)
                    {
                        Debug.LogWarning("receive recharge rank!but this is not open!");
                    }
                    continue;
                }
                
                if (contentType==ContentType.RechargeOneDay)
                {
                    info.DayRank = rankingList;
                }
                else
                {
                    info.SumRank = rankingList;
                }
            }
            else
            {
                var info = infoArr[(int) RankType.Consume];
                if (info==null ||!info.IsOpen)
                {
                    if (Global.DEBUG)
                    {
                        Debug.LogWarning("receive consume rank!but this is not open!");
                    }
                    continue;
                }
                
                if (contentType==ContentType.ConsumeOneDay)
                {
                    info.DayRank = rankingList;
                }
                else
                {
                    info.SumRank = rankingList;
                }
            }
        }

        // Fires once after the whole batch is processed, even when every entry was skipped.
        if (OnRechargeRankListEvent!=null)
        {
            OnRechargeRankListEvent();
        }
    }
    #endregion

    #region 玩家操作
    //请求打开排行榜
    public void OpenPanelCommand()
    {
        // The reply arrives later through ResRechargeRankList.
        ReqRechargeRankListMessage message = new ReqRechargeRankListMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(message, false);
    }
    #endregion

    #region 系统内置

    public override void OnLogin(bool isInit)
    {
        base.OnLogin(isInit);
    }

    public override void Destroy()
    {
        base.Destroy();
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol pto = unity.Protocol;
            pto.OnResRechargeRankListMessage -= ResRechargeRankList;
            pto.OnResSyncRechargeRankMessage -= ResSyncRechargeRank;
        }

        // Cancelling the timer keeps Tick from running after the manager is torn down.
        CancelTimer();
    }

    #endregion

    #region 倒计时

    private void CancelTimer()
    {
        if (_timerEvent != null)
        {
            _timerEvent.Cancel();
            _timerEvent = null;
        } 
    }

    private void Tick()
    {
        // Stops the timer once both rankings are closed; FixRankData starts a new one on the next
        // open sync.
        if (!IsOpen)
        {
            CancelTimer();
            return;
        }

        var systemTime = Singleton<TimeManager>.Instance.SystemTime;
        
        //只处理每日的倒计时
        //RankType.Count 不是rank类型
        for (int i = 0; i < infoArr.Length; i++)
        {
            var info = infoArr[i];
            if (info!=null && info.IsOpen)
            {
                // Example: a value of 2.5 goes to 1.5, then 0.5, then 0, and stays at 0 on later
                // ticks.
                info.TodayLeftTime = Mathf.Max(0, info.TodayLeftTime -= 1);
            }
        }

        if (OnTickEvent != null)
        {
            OnTickEvent();
        }
    }

    #endregion

    #region 结束活动关闭系统 与解锁
    private void SetUnlockState(bool isOpen)
    {
        // Pushes the combined open state to the unlock system on every sync.
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.RechargeRank, isOpen,0);
        // The close event is raised on every sync that finds nothing open, not only when the state
        // changes from open to closed.
        if (!isOpen)
        {
            if (OnRankCloseEvent!=null)
            {
                OnRankCloseEvent();
            }
        }
    }
    #endregion
    
    #region 外部调用

    public RechargeRankInfo GetRankInfoByType(RankType _rankType)
    {
        var info = infoArr[(int) _rankType];
        // A closed entry is hidden in the same way as one that was never synced.
        if (info==null ||!info.IsOpen)
        {
            return null;
        }
        return info;
    }

    public RechargeRankBean GetRankListByTypeAndShowType(RankType _rankType, ShowType _showType)
    {
        var info = GetRankInfoByType(_rankType);

        if (info!=null)
        {
            // OneDay picks DayRank and All picks SumRank; either can still be null before a list
            // response arrives.
            return _showType == ShowType.OneDay ? info.DayRank : info.SumRank;
        }
        
        return null;
    }
    
    //Count说明都不符合 All说明两个都符合 其余说明是哪个
    public RankType GetOpenRankType()
    {
        // Count means none is open. If only Consume is open, the loop sets result to Consume (1);
        // if both are open, the second match turns it into All.
        RankType result = RankType.Count;

        for (int i = 0; i < infoArr.Length; i++)
        {
            var info = infoArr[i];
            if (info!=null && info.IsOpen)
            {
                if (result==RankType.Count)
                {
                    result = (RankType) i;
                }
                else
                {
                    result = RankType.All;
                }
            }
        }

        return result;
    }
    #endregion
}
