/*
 * Runs the end-of-Escort result sequence by chaining child panels through their open-finished
 * events. On an Escort battle finish, a win shows the player's and assist characters' avatars,
 * then the rob rewards, then the button area. A loss shows the enemy avatars, then the increase
 * panel, then the button area. Unlike the Destiny and Explore controllers, there is no settlement
 * check, and the win panel opens without a delay. Once the button area opens, every handler is
 * removed.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(OpenClosePanel))]
public class EscortWinController : MonoBehaviour
{
    public WinPanel winPanel;

    public RewardItemPanel rewardItemPanel;

    public ButtonAreaPanel buttonAreaPanel;

    public LosePanel losePanel;

    public IncreaseApproachPanel increasePanel;
    private OpenClosePanel _selfOpenClosePanel;

    private List<AvatarInfo> _avatarList = new List<AvatarInfo>();
    /// <summary>
    /// Filled again each time the reward panel opens, with a copy of the manager's RobReward list.
    /// </summary>
    private List<RewardItem> _reward = new List<RewardItem>();

    private void Awake()
    {
        // With a binding missing, Awake returns before subscribing, so Escort finishes are
        // ignored.
        if (winPanel == null || rewardItemPanel == null || buttonAreaPanel == null || losePanel == null || increasePanel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("Bind Error: bind objects can not be null.");
            }
            return;
        }
        _selfOpenClosePanel = GetComponent<OpenClosePanel>();

        Singleton<GameManager>.Instance.EscortMgr.EscortBattleFinishedEvent += OnGangBattleFinished;
    }

    private void OnDestroy()
    {
        UnsubscribePanelEvent();

        GameManager g = Singleton<GameManager>.Instance;
        if (g != null)
        {
            g.EscortMgr.EscortBattleFinishedEvent -= OnGangBattleFinished;
        }
    }

    /// <summary>
    /// Covers the handlers of both the win path and the lose path, so it can run after either one.
    /// </summary>
    private void UnsubscribePanelEvent()
    {
        if (winPanel != null)
        {
            winPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenRewardItemPanel;
        }

        if (rewardItemPanel != null)
        {
            rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent -= OpenFinishBattlePanel;
        }

        if (losePanel != null)
        {
            losePanel.OpenClosePanel.OnOpenFinishedEvent -= OpenIncreasePanel;
        }

        if (increasePanel != null)
        {
            increasePanel.OpenClosePanel.OnOpenFinishedEvent -= OpenFinishBattlePanel;
        }
    }

    private void OnGangBattleFinished(bool isSuccess)
    {
        _selfOpenClosePanel.OpenPanel();

        if (isSuccess)
        {
            // Win chain: the win panel finishing its open leads to the reward panel, and the
            // reward panel finishing its open leads to the button area.
            winPanel.OpenClosePanel.OnOpenFinishedEvent += OpenRewardItemPanel;
            rewardItemPanel.OpenClosePanel.OnOpenFinishedEvent += OpenFinishBattlePanel;
            OpenWinPanel();
        }
        else
        {
            // Lose chain: the lose panel finishing its open leads to the increase panel, and the
            // increase panel finishing its open leads to the button area.
            losePanel.OpenClosePanel.OnOpenFinishedEvent += OpenIncreasePanel;
            increasePanel.OpenClosePanel.OnOpenFinishedEvent += OpenFinishBattlePanel;
            OpenLosePanel();
        }       
    }
    private void OpenIncreasePanel()
    {
        increasePanel.OpenClosePanel.OpenPanel();
    }

    private void OpenLosePanel()
    {
        _avatarList.Clear();
        List<FighterMin> list = Singleton<GameManager>.Instance.BattlePrepareMgr.EnemyGroup.FighterList;
        for (int i = 0; i < list.Count; i++)
        {
            _avatarList.Add(new AvatarInfo { characterId = list[i].Id, characterStage = list[i].Stage });
        }
        losePanel.SetPanel(_avatarList);
        losePanel.OpenClosePanel.OpenPanel();
    }

    private void OpenWinPanel()
    {
        _avatarList.Clear();
        List<FighterMin> list = Singleton<GameManager>.Instance.BattlePrepareMgr.SelfGroup.FighterList;

        for (int i = 0; i < list.Count; i++)
        {
            FighterMin min = list[i];
            _avatarList.Add(new AvatarInfo { characterId = min.Id, characterStage = min.Stage });
        }
        // The loop needs no count guard: an empty assist list adds nothing.
        List<AssistCharacter> characterList = Singleton<GameManager>.Instance.AssistCharacterMgr.GetAssistFightCharacterList(BattleSystemType.Escort);
        for (int i = 0, icount = characterList.Count; i < icount; ++i)
        {
            _avatarList.Add(new AvatarInfo() { characterId = characterList[i].CharacterId, characterStage = characterList[i].GetStage() });
        }
        winPanel.SetAvatar(_avatarList);
        winPanel.OpenClosePanel.OpenPanel();
    }

    private void OpenRewardItemPanel()
    {
        EscortMgr gangBattleMgr = Singleton<GameManager>.Instance.EscortMgr;
        bool success = gangBattleMgr.IsBattleSuccess;
        _reward.Clear();
        // Copies the rob rewards into the reused list after clearing it, so earlier entries are
        // not kept.
        _reward.AddRange(gangBattleMgr.RobReward);
        rewardItemPanel.SetReward(_reward, LanUtil.GetLanStr(101544));
        // Whether the panel can be closed depends on the manager's current result, so it is
        // closable only when that result is not a success.
        rewardItemPanel.EnableCloseTrigger = !success;
        rewardItemPanel.OpenClosePanel.OpenPanel();
    }

    private void OpenFinishBattlePanel()
    {
        Singleton<ScreenRecordMgr>.Instance.StopRecording();
        // The button flags are fixed here and do not depend on whether the battle was won.
        buttonAreaPanel.SetButtons(false, true, SystemType.Escort);
        buttonAreaPanel.OpenClosePanel.OpenPanel();
        // Detaches both chains so that reopening any panel later does not fire them again.
        UnsubscribePanelEvent();
    }
}
