/*
 * Runs the reactor: composing materials, or loading energy from one item. The constructor
 * subscribes to the fusion result message. Init adds a player-attribute listener that reopens the
 * system on level up. The static checks compare held item counts with the configured needs before
 * ReqReactor sends a request. A successful server result is passed on through
 * OnReactorRewardEvent.
 */
using UnityEngine;


/// <summary>
/// 核反应系统（材料合成系统）
/// </summary>
public class ReactorMgr : GameSystem
{
    #region 事件

    public event Callback<ReactorType, ItemInfo> OnReactorRewardEvent;

    #endregion

    #region 成员变量

    /// <summary>
    /// 功能是否开放
    /// </summary>
    bool _isOpen = false;

    #endregion

    #region 构造函数

    /// <summary>
    /// The protocol subscription is made at construction, not in Init, but Destroy removes it
    /// together with the attribute listener.
    /// </summary>
    public ReactorMgr()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResNuclearFusionMessage += OnResNuclearFusionMsg;
    }

    #endregion

    #region 公共方法
    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
            protocol.OnResNuclearFusionMessage -= OnResNuclearFusionMsg;
        }

        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        }
    }

    public override void Init()
    {
        GameManager gameMgr = GameManager.Instance;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
            return;
    }

    public override void OnStart(bool isInit)
    {
        if (!isInit)
            return;
        // Reset before the recheck, so a player below the level requirement sees the system
        // closed.
        _isOpen = false;
        UpdateOpenState();
    }

    #endregion

    #region 内部实现

    /// <summary>
    /// 玩家属性改变
    /// </summary>
    void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        if (_isOpen)
            return;
        // 玩家升级时，重检查系统开启状态
        if (type == PlayerAttributeType.Level)
        {
            UpdateOpenState();
        }
    }

    /// <summary>
    /// 更新开启状态
    /// </summary>
    void UpdateOpenState()
    {
        ItemChangeSetting reactorConfig = ConfigManager.Instance.ItemChangeSetting.GetConfigById(1);

        GameManager gameMgr = GameManager.Instance;
        // Opens when the player level is at least NeedLevel from config entry 1; the system unlock
        // is applied only in that case.
        _isOpen = gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= reactorConfig.NeedLevel;

        if (_isOpen)
        {
            // 解锁系统
            SystemUnlockMgr unlockMgr = gameMgr.SystemUnLockMgr;
            unlockMgr.UpdateSystemUnlockState(SystemType.Reactor, true);
        }
    }

    #endregion



    #region 静态方法
    /// <summary>
    /// 获取最大可合成数量
    /// </summary>
    public static int GetMaxComposeCount(int itemId)
    {
        // 配置
        ItemComposeConfig config = ConfigManager.Instance.ItemComposeConfig.GetConfigById(itemId);
        RewardItem[] needItems = config.SynthesisNeedItem;
        int count = 0;
        ItemManager itemMgr = GameManager.Instance.ItemMgr;

        // Each needed material limits the total by how many full sets the held stock covers, and
        // the smallest limit wins. For example, needing 3 of A with 10 held gives 3, needing 2 of
        // B with 5 held gives 2, so the result is 2. A config with no needed items returns 0.
        for (int i = 0; i < needItems.Length; i++)
        {
            int existsCount = itemMgr.GetItemCount(needItems[i].itemId);
            int maxCount = existsCount / needItems[i].itemCount;

            if (i == 0)
            {
                count = maxCount;
            }
            else
            {
                count = Mathf.Min(count, maxCount);
            }
        }

        return count;
    }

    /// <summary>
    /// 检查反应堆是否可以工作
    /// </summary>
    public static bool CheckReactor(ReactorType reactorType, int itemId, int count)
    {
        // A zero or negative amount is rejected before any config lookup.
        if (count <= 0)
        {
            if (Global.DEBUG)
                Debug.LogWarning(string.Format("Reactor item count {0} is invalid!", count));
            return false;
        }

        // 材料合成检查
        if (reactorType == ReactorType.Compose)
        {
            // 配置
            ItemComposeConfig config = ConfigManager.Instance.ItemComposeConfig.GetConfigById(itemId);
            RewardItem[] needItems = config.SynthesisNeedItem;
            ItemManager itemMgr = GameManager.Instance.ItemMgr;

            bool checkComplete = true;
            for (int i = 0; i < needItems.Length; i++)
            {
                // The total need for each material is the per-item count times the requested
                // amount; for example, 3 per item for 4 items needs 12. The loop stops at the
                // first material that is short.
                int MaxCompose = needItems[i].itemCount * count;
                int existsCount = itemMgr.GetItemCount(needItems[i].itemId);

                if (existsCount < MaxCompose)
                {
                    checkComplete = false;
                    break;
                }
            }

            return checkComplete;
        }
        // 能量装填检查
        else
        {
            // Energy loading only needs the held count of the item itself to reach the requested
            // amount.
            return GameManager.Instance.ItemMgr.GetItemCount(itemId) >= count;
        }

    }

    #endregion


    #region 协议回调

    void OnResNuclearFusionMsg(Message message)
    {
        ResNuclearFusionMessage rs = message as ResNuclearFusionMessage;

        // 合成成功的需要显示奖励
        if (rs.ReturnInfo != 0)
        {
            if (Global.DEBUG)
                Debug.LogWarning("reactor failed error id: " + rs.ReturnInfo);
        }
        else
        {
            if (OnReactorRewardEvent != null)
                OnReactorRewardEvent((ReactorType)rs.Type, rs.ItemInfo);
        }
    }

    #endregion

    #region 请求

    /// <summary>
    /// 请求反应堆
    /// </summary>
    public bool ReqReactor(ReactorType type, int itemId, int num)
    {
        // The request is not sent unless the local stock check passes, and the caller gets false
        // in that case.
        if (!CheckReactor(type, itemId, num))
            return false;

        ReqNuclearFusionMessage msg = new ReqNuclearFusionMessage();
        msg.ParticleId = itemId;
        msg.OperateType = (byte)type;
        msg.Num = num;

        Singleton<UnityNetWork>.Instance.SendMessage(msg);

        return true;
    }

    #endregion
}
