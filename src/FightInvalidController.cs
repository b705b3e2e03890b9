/*
 * Listens for the battle manager's invalid-battle event and shows a one-button alert. Confirming
 * the alert clears the current main-scene system and cancels the battle.
 */
using UnityEngine;

public class FightInvalidController : MonoBehaviour
{	
	private void Awake()
	{
		Singleton<GameManager>.Instance.Battle.OnBattleInvalidEvent += OnBattleInvalid;
	}
	
	private void OnDestroy()
	{
		GameManager instance = Singleton<GameManager>.Instance;
		// The unsubscribe is skipped if the GameManager singleton returns null.
		if(instance != null)
		{
			instance.Battle.OnBattleInvalidEvent -= OnBattleInvalid;
		}
	}
	
	private void OnBattleInvalid()
	{
		Singleton<AlertMgr>.Instance.OpenYesPanel(LanUtil.GetLanStr(5605), OnReturnMain);
	}
	
	private void OnReturnMain(bool yesOrNo)
	{
		if(yesOrNo)
		{
			MainSceneUIManager.SetCurSystem(SystemType.None);
			BattleMgr bm = Singleton<GameManager>.Instance.Battle;
			bm.CancelBattle(BattleMgr.BattleQuitType.None);				
		}	
	}
}
