/*
 * Handles the battle pause button: it disables the button whenever LevelManager reports a scene or
 * actor pause and enables it again on resume. Its public methods toggle those pauses. ScenePause
 * first checks the current battle type's global config, and when pausing is not allowed it shows a
 * message or the quit panel instead.
 */
using UnityEngine;

public class FightPauseController : MonoBehaviour
{	
	public UIButton btnPause;
	
	private void Awake()
	{
		if(btnPause == null && Global.DEBUG)
		{
			Debug.LogError("FightPauseController component not bind!");
		}
		
		LevelManager lm = Singleton<LevelManager>.Instance;
		lm.ScenePauseEvent += OnScenePause;
		lm.ActorPauseEvent += OnActorPause;
	}
	
	private void OnDestroy()
	{
		LevelManager lm = Singleton<LevelManager>.Instance;
		if(lm != null)
		{
			lm.ScenePauseEvent -= OnScenePause;
			lm.ActorPauseEvent -= OnActorPause;
		}
	}
	
	private void OnScenePause(bool isPause, bool isOpenPanel)
	{
		btnPause.isEnabled = !isPause;
	}	

	private void OnActorPause(bool isPause)
	{
		btnPause.isEnabled = !isPause;
	}
	
	public void ScenePause()
	{
		BattleSystemType bstType = Singleton<GameManager>.Instance.Battle.CurBattleSystemType;
		SystemGlobalConfig sgConfig = Singleton<ConfigManager>.Instance.SystemGlobalConfig.GetConfigById((int)bstType);
		// A Pause value of 0 means this battle type cannot pause. Explore battles get a fixed
		// alert with no exit, while other types open FightQuitPanel so the player can still leave.
		if(sgConfig.Pause == 0)
		{	
			if(bstType == BattleSystemType.Explore)
			{
				Singleton<AlertMgr>.Instance.OpenYesPanel("战斗中不允许暂停，也不允许退出！ \n 道路就在你的前方！！", "死战到底");    
			}
			else
			{
				Singleton<UIManager>.Instance.OpenPanel(PanelType.FightQuitPanel,false);
			}
		}
		else
		{
			LevelManager lm = Singleton<LevelManager>.Instance;        
			// Toggles the state: a paused scene resumes and a running one pauses.
			lm.ScenePause(!lm.IsScenePaused);
		}
	}
    
	public void ActorPause()
	{
		LevelManager lm = Singleton<LevelManager>.Instance;        
		lm.ActorPause(!lm.IsActorPaused);
	}
}
