using System.Collections.Generic;

/// <summary>
/// The in-game update of all resources as a forced update, and the reward for having them all: run
/// by the sub-package build's GameSubPackManager, else by the game system AllResourceUpdateManager.
/// </summary>
public interface IAllResourceUpdate
{
    event Callback OnRewardStateEvent;
    event Callback OnReceiveRewardEvent;

    List<ItemInfo> RewardList { get; }

    bool HasReward { get; }

    bool AllResourceUpdateSuccessed { get; }

    void ForceUpdate();

    void ContinueForceUpdate();

    void ReqReward();
}
