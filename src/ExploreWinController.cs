/*
 * Runs the end-of-Explore result sequence by chaining child panels through their open-finished and
 * close-finished events. When the Explore manager reports a finish and the level finish manager
 * allows the settlement to show, a win shows the player's and assist characters' avatars and then
 * picks one of three chains. Explore copies of type 5 that show a boss reward go through the
 * reward panel and then the fixed reward panel, each moving on only when closed. Other wins use
 * SetNormal, which includes the reward panel only if there are rewards. A loss shows the enemy
 * avatars and then the button area, and every handler is removed once the button area opens.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(OpenClosePanel))]
public class ExploreWinController : MonoBehaviour
{
    public WinPanel winPanel;

    public RewardItemPanel rewardItemPanel;
    public RewardExpPanel fixedRewardPanel;

    public ButtonAreaPanel buttonAreaPanel;

    public LosePanel losePanel;

    public float delayOpenTime;

    public List<EventDelegate> BeforePanelOpenEvent;
    public List<EventDelegate> FirstPanelOpenEvent;

    private OpenClosePanel _selfOpenClosePanel;

    /// <summary>
    /// Replaced by the manager's RewardInfo list on each win.
    /// </summary>
    private List<ItemInfo> _rewards = new List<ItemInfo>();
    private List<ItemInfo> _bossRewards = new List<ItemInfo>();
    private List<AvatarInfo> _avatarList = new List<AvatarInfo>();

    private void Awake()
    {
        // fixedRewardPanel is not part of this check. It is used only on the boss-reward path.
        if (winPanel == null || rewardItemPanel == null || buttonAreaPanel == null || losePanel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("Bind Error: bind objects can not be null.");
            }
            return;
        }
        _selfOpenClosePanel = GetComponent<OpenClosePanel>();

        Singleton<GameManager>.Instance.ExploreMgr.OnFinishedEvent += OnFinished;
    }

    private void OnDestroy()
    {
        UnsubscribePanelEvent();

        GameManager g = Singleton<GameManager>.Instance;
        if (g != null)
        {
            g.ExploreMgr.OnFinishedEvent -= OnFinished;
        }
    }

    /// <summary>
    /// Removes both the open-finished and the close-finished handlers that any of the three win
    /// chains or the lose chain may have added.
    /// </summary>
    private void UnsubscribePanelEvent()
    {
        if (winPanel != null)
        {
            winPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenRewardItemPanel;
            winPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenFinishBattlePanel;
        }

        if (rewardItemPanel != null)
        {
            rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenFinishBattlePanel;
            rewardItemPanel.OpenClosePanel.OnCloseFinishedEvent -= OpenFixedRewardPanel;
        }
        if (fixedRewardPanel != null)
        {
            fixedRewardPanel.OpenClosePanel.OnCloseFinishedEvent -= OpenFinishBattlePanel;
        }
        if (losePanel != null)
        {
            losePanel.OpenClosePanel.OnOpenFinishedEvent -= OpenFinishBattlePanel;
        }
    }

    private void OnFinished(bool isSuccess)
    {
        LevelFinishManager manager = Singleton<LevelFinishManager>.Instance;
        if (!manager.IsShowSettlement)
            return;

        _selfOpenClosePanel.OpenPanel();

        if (isSuccess)
        {
            ExploreMgr exploreMgr = Singleton<GameManager>.Instance.ExploreMgr;

            _rewards = exploreMgr.RewardInfo;
            // The copy type comes from the config of the level that was just played, found through
            // PreLevelId.
            int copyType = ExploreMgr.GetExploreCopyConfig(exploreMgr.PreLevelId).CopyType;
            if (copyType == 5)
            {
                if (exploreMgr.IsShowBossReward)
                {
                    // Boss chain: reward panel opens, the user closes it, the fixed reward panel
                    // opens, the user closes that, and the button area opens. Moving on depends on
                    // close events, so both panels are made closable.
                    winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenRewardItemPanel;
                    rewardItemPanel.OpenClosePanel.OnCloseFinishedEvent += OpenFixedRewardPanel;
                    fixedRewardPanel.OpenClosePanel.OnCloseFinishedEvent += OpenFinishBattlePanel;
                }
                else
                {
                    SetNormal();
                }
            }
            else
            {
                SetNormal();
            }
            // OpenWinPanel runs after whichever chain was wired, so the handlers exist before the
            // win panel finishes opening.
            OpenWinPanel();
        }
        else
        {
            _avatarList.Clear();
            List<FighterMin> list = Singleton<GameManager>.Instance.BattlePrepareMgr.EnemyGroup.FighterList;
            for (int i = 0; i < list.Count; i++)
            {
                FighterMin min = list[i];
                _avatarList.Add(new AvatarInfo { characterId = min.Id, characterStage = min.Stage });
            }
            losePanel.SetPanel(_avatarList);
            // On a loss the chain goes straight from the lose panel to the button area.
            losePanel.OpenClosePanel.OnOpenFinishedEvent += OpenFinishBattlePanel;
            losePanel.OpenClosePanel.OpenPanel();
        }
    }

    /// <summary>
    /// Standard chain for a win: the reward panel is included only for a non-null, non-empty reward
    /// list. Otherwise the win panel leads straight to the button area.
    /// </summary>
    private void SetNormal()
    {
        if (_rewards != null && _rewards.Count > 0)
        {
            winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenRewardItemPanel;
            rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent += OpenFinishBattlePanel;
        }
        else
        {
            winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenFinishBattlePanel;
        }
    }
    private void OpenWinPanel()
    {
        if (BeforePanelOpenEvent != null)
            EventDelegate.Execute(BeforePanelOpenEvent);
        _avatarList.Clear();
        List<FighterMin> list = Singleton<GameManager>.Instance.BattlePrepareMgr.SelfGroup.FighterList;
        for (int i = 0; i < list.Count; i++)
        {
            FighterMin min = list[i];
            _avatarList.Add(new AvatarInfo { characterId = min.Id, characterStage = min.Stage });
        }
        List<AssistCharacter> characterList = Singleton<GameManager>.Instance.AssistCharacterMgr.GetAssistFightCharacterList(BattleSystemType.Explore);
        if (characterList.Count > 0)
        {
            for (int i = 0, icount = characterList.Count; i < icount; ++i)
            {
                _avatarList.Add(new AvatarInfo() { characterId = characterList[i].CharacterId, characterStage = characterList[i].GetStage() });
            }
        }
        winPanel.SetAvatar(_avatarList);
        // The win panel opens after delayOpenTime, registered with TimeType.Unscaled, and its
        // open-finished event continues the chain.
        Singleton<TimerEventMgr>.Instance.Add(delayOpenTime, winPanel.OpenClosePanel.OpenPanel, TimeType.Unscaled);
    }

    private void OpenRewardItemPanel()
    {
        if (FirstPanelOpenEvent != null)
            EventDelegate.Execute(FirstPanelOpenEvent);
        rewardItemPanel.SetReward(_rewards, null);
        // The panel can be closed only when a boss reward will follow. In that case its
        // close-finished event is what opens the fixed reward panel.
        rewardItemPanel.EnableCloseTrigger = Singleton<GameManager>.Instance.ExploreMgr.IsShowBossReward;
        rewardItemPanel.OpenClosePanel.OpenPanel();
    }

    private void OpenFixedRewardPanel()
    {
        List<ItemInfo> itemInfoList = Singleton<GameManager>.Instance.ExploreMgr.BossRewardInfo;

        // Shows the boss rewards under localized title 101663.
        fixedRewardPanel.SetReward(itemInfoList, LanUtil.GetLanStr(101663), true);
        // Must be closable, because closing it is what opens the button area on the boss chain.
        fixedRewardPanel.EnableCloseTrigger = true;
        fixedRewardPanel.OpenClosePanel.OpenPanel();
    }

    private void OpenFinishBattlePanel()
    {
        
        // If the Explore system is not unlocked, a tip with localized text 101664 is shown, but
        // the button area still opens.
        if (!Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Explore, 0))
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101664),null);
        }
        buttonAreaPanel.SetButtons(false, true, SystemType.Explore);
        buttonAreaPanel.OpenClosePanel.OpenPanel();
        UnsubscribePanelEvent();
    }
}
