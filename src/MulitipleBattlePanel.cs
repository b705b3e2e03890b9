using UnityEngine;

/// <summary>
/// The prepare screen of a battle of line-ups (ArenaPanel opens it): both line-ups as
/// BattlePrepareMgr holds them, and the button that asks the system to start the fight.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class MulitipleBattlePanel : MonoBehaviour
{
    public FighterGroupShow selfGroupShow;
    public FighterGroupShow enemyGroupShow;
    public UIButton btnStart;

    private OpenClosePanel _openClosePanel;

    private void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(btnStart.onClick, OnStartClick);
    }

    private void OnDestroy()
    {
        _openClosePanel.OnOpenStartEvent -= OnOpenStart;
    }

    private void OnOpenStart(object param)
    {
        BattlePrepareMgr prepareMgr = Singleton<GameManager>.Instance.BattlePrepareMgr;
        selfGroupShow.SetFighterGroup(prepareMgr.SelfGroup);
        enemyGroupShow.SetFighterGroup(prepareMgr.EnemyGroup);
    }

    private void OnStartClick()
    {
        if (Singleton<GameManager>.Instance.BattlePrepareMgr.SystemType == BattleSystemType.Arena)
        {
            Singleton<GameManager>.Instance.ArenaMgr.ReqArenaFight();
        }
        _openClosePanel.ClosePanel();
    }
}
