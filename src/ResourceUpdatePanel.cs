using System.Text;
using GameUpdate;
using UnityEngine;

/// <summary>
/// The in-game resource update: the progress of the update AllResourceUpdateManager runs, a button
/// that runs it (or continues it) as a forced update, and the reward for having all resources with
/// its claim button.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ResourceUpdatePanel : MonoBehaviour
{
    public UILabel progressLab;
    public UISlider progressSlider;
    public UILabel rewardLab;
    public UIButton updateBtn;
    public UIButton rewardBtn;

    private OpenClosePanel _openClosePanel;

    private void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(updateBtn.onClick, OnUpdate);
        EventDelegate.Add(rewardBtn.onClick, OnReward);

        AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
        updateMgr.OnRewardStateEvent += Refresh;
        updateMgr.OnReceiveRewardEvent += Refresh;
        Singleton<ResourceUpdateManager>.Instance.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
    }

    private void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null && gameMgr.AllResourceUpdateMgr != null)
        {
            gameMgr.AllResourceUpdateMgr.OnRewardStateEvent -= Refresh;
            gameMgr.AllResourceUpdateMgr.OnReceiveRewardEvent -= Refresh;
        }
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        if (resourceUpdateMgr != null)
        {
            resourceUpdateMgr.OnResourUpdateStateChangedEvent -= OnResourUpdateStateChanged;
        }
    }

    private void OnOpenStart(object param)
    {
        Refresh();
    }

    private void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        Refresh();
    }

    private void Refresh()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        progressLab.text = string.Format("{0}/{1}", resourceUpdateMgr.UpdateSuccessCount, resourceUpdateMgr.NeedUpdateCount);
        progressSlider.value = resourceUpdateMgr.NeedUpdateCount == 0 ? 1f : (float)resourceUpdateMgr.UpdateSuccessCount / resourceUpdateMgr.NeedUpdateCount;

        AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < updateMgr.RewardList.Count; ++i)
        {
            sb.AppendFormat("{0}x{1} ", updateMgr.RewardList[i].ItemId, updateMgr.RewardList[i].ItemCount);
        }
        rewardLab.text = sb.ToString().Trim();
        rewardBtn.gameObject.SetActive(updateMgr.HasReward && updateMgr.AllResourceUpdateSuccessed);
    }

    /// <summary>
    /// Checks for newer resources once all are up to date; otherwise continues the update.
    /// </summary>
    private void OnUpdate()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
        if (resourceUpdateMgr.UpdateState == ResourceUpdateState.Finished && resourceUpdateMgr.UpdateResult == ResourceUpdateResult.Success)
        {
            updateMgr.ForceUpdate();
        }
        else
        {
            updateMgr.ContinueForceUpdate();
        }
    }

    private void OnReward()
    {
        Singleton<GameManager>.Instance.AllResourceUpdateMgr.ReqReward();
    }
}
