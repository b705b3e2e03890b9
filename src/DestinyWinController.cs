/*
 * Runs the end-of-Destiny result sequence by chaining child panels through their open-finished
 * events. When the Destiny manager reports a finish and the level finish manager allows the
 * settlement to show, a win shows the player's and assist characters' avatars. It then goes on to
 * the rewards panel if there are rewards, and finally to the button area. A loss shows the enemy
 * avatars on the lose panel and opens the increase panel at the same moment, then moves to the
 * button area once the lose panel has opened. Handlers are added for each finish and all removed
 * once the button area opens, so a later finish starts a fresh chain.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(OpenClosePanel))]
public class DestinyWinController : MonoBehaviour
{
    public WinPanel winPanel;

    public RewardItemPanel rewardItemPanel;

    public ButtonAreaPanel buttonAreaPanel;

    /// <summary>
    /// Run just before the win panel is prepared.
    /// </summary>
    public List<EventDelegate> BeforePanelOpenEvent;
    /// <summary>
    /// Run just before the reward panel is filled and opened.
    /// </summary>
    public List<EventDelegate> FirstPanelOpenEvent;

    public LosePanel losePanel;

    public IncreaseApproachPanel increasePanel;

    /// <summary>
    /// Seconds before the win panel opens, registered with TimeType.Unscaled.
    /// </summary>
    public float delayOpenTime;
    private OpenClosePanel _selfOpenClosePanel;

    private List<ItemInfo> _rewards;

    /// <summary>
    /// Reused for every result and cleared before each fill.
    /// </summary>
    private List<AvatarInfo> _avatarList = new List<AvatarInfo>();

    private void Awake()
    {
        // With a binding missing, Awake returns before subscribing, so this controller never
        // reacts to a Destiny finish.
        if (winPanel == null || rewardItemPanel == null || buttonAreaPanel == null || losePanel == null || increasePanel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("Bind Error: bind objects can not be null.");
            }
            return;
        }
        _selfOpenClosePanel = GetComponent<OpenClosePanel>();

        Singleton<GameManager>.Instance.DestinyMgr.DestinyFinishedEvent += OnDestinyFinished;
    }

    private void OnDestroy()
    {
        UnsubscribePanelEvent();

        GameManager g = Singleton<GameManager>.Instance;
        if (g != null)
        {
            g.DestinyMgr.DestinyFinishedEvent -= OnDestinyFinished;
        }
    }

    /// <summary>
    /// Removes every handler the two result paths can add. Removing one that was never added has no
    /// effect, so this can run whichever path was taken.
    /// </summary>
    private void UnsubscribePanelEvent()
    {
        if (winPanel != null)
        {
            winPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenRewardItemPanel;
            winPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenButtonAreaPanel;
        }

        if (rewardItemPanel != null)
        {
            rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenButtonAreaPanel;
        }

        if (losePanel != null)
        {
            losePanel.OpenClosePanel.OnOpenFinishedEvent -= OpenButtonAreaPanel;
        }
    }

    private void OnDestinyFinished(bool isSuccess)
    {
        LevelFinishManager manager = Singleton<LevelFinishManager>.Instance;
        // With the settlement turned off, no panel opens and no handlers are added.
        if (!manager.IsShowSettlement)
            return;
        

        _selfOpenClosePanel.OpenPanel();

        if (isSuccess)
        {
            _rewards = Singleton<GameManager>.Instance.DestinyMgr.RewardItems;
            // The reward panel is put into the chain only when there is at least one reward.
            // Otherwise the win panel leads straight to the button area.
            if (_rewards != null && _rewards.Count > 0)
            {
                winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenRewardItemPanel;
                rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent += OpenButtonAreaPanel;
            }
            else
            {
                winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenButtonAreaPanel;
            }
            // The handlers are attached before the win panel is asked to open, so its
            // open-finished event reaches them.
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
            losePanel.OpenClosePanel.OnOpenFinishedEvent += OpenButtonAreaPanel;
            losePanel.OpenClosePanel.OpenPanel();
            // The increase panel opens together with the lose panel rather than after it.
            increasePanel.OpenClosePanel.OpenPanel();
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
        // Assist characters for Destiny are listed after the player's own fighters.
        List<AssistCharacter> characterList = Singleton<GameManager>.Instance.AssistCharacterMgr.GetAssistFightCharacterList(BattleSystemType.Destiny);
        if (characterList.Count > 0)
        {
            for (int i = 0, icount = characterList.Count; i < icount; ++i)
            {
                _avatarList.Add(new AvatarInfo() { characterId = characterList[i].CharacterId, characterStage = characterList[i].GetStage() });
            }
        }        
        winPanel.SetAvatar(_avatarList);
        // The win panel opens after delayOpenTime, and its open-finished event then continues the
        // chain.
        Singleton<TimerEventMgr>.Instance.Add(delayOpenTime, winPanel.OpenClosePanel.OpenPanel, TimeType.Unscaled);
    }

    private void OpenRewardItemPanel()
    {
        if (FirstPanelOpenEvent != null)
            EventDelegate.Execute(FirstPanelOpenEvent);
        rewardItemPanel.SetReward(_rewards, null);
        // Closing the reward panel is disabled on this path, because the chain moves on when it
        // finishes opening, not when it closes.
        rewardItemPanel.EnableCloseTrigger = false;
        rewardItemPanel.OpenClosePanel.OpenPanel();
    }

    private void OpenButtonAreaPanel()
    {
        Singleton<ScreenRecordMgr>.Instance.StopRecording();
        bool success = Singleton<GameManager>.Instance.DestinyMgr.IsBattleSuccess;
        // The two flags are the reverse of each other: !success goes first and success second.
        buttonAreaPanel.SetButtons(!success, success, SystemType.Destiny);
        buttonAreaPanel.OpenClosePanel.OpenPanel();
        // Removing the handlers here stops the panels from repeating the chain the next time they
        // open.
        UnsubscribePanelEvent();
    }
}
