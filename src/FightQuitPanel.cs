/*
 * Runs the quit dialog for battles. Start wires the continue and exit buttons, the panel's
 * open-start event and LevelManager's level-finished event. Each time the panel opens it refreshes
 * a description that depends on the battle type, and a finished level closes the panel. Exiting
 * asks for confirmation, except in a world boss fight while OpenLeftTime is positive, and then
 * leaves by a route that depends on the battle type.
 */
using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class FightQuitPanel : MonoBehaviour 
{
    public UIButton btnContinue;
    public UIButton btnExit;
	
	public UILabel lableBattleDes;
	
    private OpenClosePanel _openClosePanel;
	
    void Start()
    {
		if(btnContinue == null || btnExit == null || lableBattleDes == null)
		{
			if(Global.DEBUG)
			{
				Debug.LogError("FightQuitPanel component not bind!");
			}
		}
	
        EventDelegate.Add(btnContinue.onClick, OnSceneResume);
        EventDelegate.Add(btnExit.onClick, OnExitClick);
        // RequireComponent guarantees an OpenClosePanel on this object, so GetComponent finds one
        // here.
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
		
		Singleton<LevelManager>.Instance.LevelFinishedEvent += OnLevelFinished;
    }
    
    void OnDestroy()
    {
        if(_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenStart;
        }
		
        LevelManager lm = Singleton<LevelManager>.Instance;
		if(lm != null)
		{
			lm.LevelFinishedEvent -= OnLevelFinished;			
		}
    }
	
	void OnLevelFinished()
	{
		_openClosePanel.ClosePanel();
	}

    private void OnOpenStart(object param)
    {
        SetBattleDescription();
    }

    /// <summary>
    /// Battle types not listed leave the label empty. Arena and LimitArena share one text, and
    /// Escort and Warriors use fixed strings instead of localized ids.
    /// </summary>
    private void SetBattleDescription()
    {
        BattleSystemType curBattleType = Singleton<GameManager>.Instance.Battle.CurBattleSystemType;
        string strDcp = string.Empty;

        if (curBattleType == BattleSystemType.Arena)
        {
            strDcp = LanUtil.GetLanStr(3835);
        }
        else if (curBattleType == BattleSystemType.Butterfly)
        {
            strDcp = LanUtil.GetLanStr(3833);
        }
        else if (curBattleType == BattleSystemType.GangActivity)
        {
            strDcp = LanUtil.GetLanStr(3836);
        }
        else if (curBattleType == BattleSystemType.LimitArena)
        {
            strDcp = LanUtil.GetLanStr(3835);
        }
        else if (curBattleType == BattleSystemType.GangBattle)
        {
            strDcp = LanUtil.GetLanStr(4867);
        }
        else if (curBattleType == BattleSystemType.TopArena)
        {
            strDcp = LanUtil.GetLanStr(104524);
        }
        else if (curBattleType == BattleSystemType.Escort)
        {
            strDcp = "注意，打劫期间不能暂停！\n为了死神的荣耀！击败你的对手！";
        }
        else if (curBattleType == BattleSystemType.WorldBoos)
        {
            strDcp = LanUtil.GetLanStr(101216);
        }
        else if (curBattleType == BattleSystemType.Warriors)
        {
            strDcp = "注意，无双对决对决期间不能暂停！\n为了死神的荣耀！击败你的对手！";
        }
        else if (curBattleType == BattleSystemType.IchigoTrial)
        {
            strDcp = LanUtil.GetLanStr(101500);
        }

        lableBattleDes.text = strDcp;
    }
	
    void OnSceneResume()
    {
        _openClosePanel.ClosePanel();
    }

    void OnExitClick()
    {
        // In a world boss fight, a positive OpenLeftTime exits at once with no prompt. Otherwise
        // the prompt uses a different text from the one used for other battles.
        if (Singleton<GameManager>.Instance.Battle.CurBattleSystemType == BattleSystemType.WorldBoos)
        {
            if(Singleton<GameManager>.Instance.WorlBossMgr.OpenLeftTime>0f)
            {
                ExitBattle(true);
            }
            else
            {
                Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(101228), ExitBattle);
            }
        }
        else
        {
            Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(3818), ExitBattle);
        }
    }

    /// <summary>
    /// Receives the player's answer, or true passed directly from OnExitClick. False does nothing.
    /// </summary>
    void ExitBattle(bool yesOrNo)
    {
        if (yesOrNo)
        {
            _openClosePanel.Close();
            BattleMgr bm = Singleton<GameManager>.Instance.Battle;
            // World boss battles return to their own main-scene system and force-quit. Ichigo
            // trial asks TrialMgr to end the game. Every other type cancels through
            // LevelFinishManager, when one is present.
            if (bm.CurBattleSystemType == BattleSystemType.WorldBoos)
            {
                SystemType bstSystemType = BattleMgr.GetSystemType(bm.CurBattleSystemType);
                MainSceneUIManager.SetCurSystem(bstSystemType);
                bm.CancelBattle(BattleMgr.BattleQuitType.ForceQuit);
            }
            else if (bm.CurBattleSystemType == BattleSystemType.IchigoTrial)
            {
                Singleton<GameManager>.Instance.TrialMgr.ReqPauseGameOver();
            }
            else
            {
                LevelFinishManager instance = Singleton<LevelFinishManager>.Instance;
                if (instance)
                {
                    instance.CancelLevel();
                }
            }
        }
    }
}
