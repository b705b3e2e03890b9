/*
 * Shows the explore buff item only when the current explore level's config has a nonzero
 * EnemyCopyBuffInfo, and forwards scene buff events from SceneBuffUtil to that item's effect
 * display. Awake subscribes to the two SceneBuffUtil events and OnDestroy removes them.
 * UpdateBuffController decides visibility and refreshes the item. Both event handlers do nothing
 * while the object is inactive in the hierarchy.
 */
using UnityEngine;

public class ExploreBuffController : MonoBehaviour
{    
	public ExploreBuffItem buffItem;
	public enum BuffIconType
	{
		Close,
		Open,
	}
	
	private void Awake()
	{
		if(buffItem == null && Global.DEBUG)
		{
			Debug.LogError("ExploreBuffController component not bind!");
		}
		
		var sceneBuff = Singleton<SceneBuffUtil>.Instance;
		sceneBuff.OnBuffTakeEffectEvent += OnBuffTakeEffect;
		sceneBuff.OnBuffChangedEvent += OnBuffChanged;
	}	
	
	private void OnDestroy()
	{
		var buff = Singleton<SceneBuffUtil>.Instance;
		if(buff != null)
		{
			buff.OnBuffTakeEffectEvent -= OnBuffTakeEffect;
			buff.OnBuffChangedEvent -= OnBuffChanged;	
		}
	}
	
	public void UpdateBuffController()
	{
		ExploreMgr mgr = Singleton<GameManager>.Instance.ExploreMgr;
		ExploreCopyConfig exploreCopyConfig = ExploreMgr.GetExploreCopyConfig(mgr.CurLevelId);
		// A zero EnemyCopyBuffInfo means the level has no buff, so the whole controller is hidden
		// and the item is not refreshed.
		bool isYes = exploreCopyConfig.EnemyCopyBuffInfo != 0;
		gameObject.SetActive(isYes);
		
		if(isYes)
		{
			buffItem.UpdateItemInfo();	
		}
	}
	
	private void OnBuffTakeEffect(SceneBuff buff, ActorBasicState actor)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		
        int cahrName = 0;
        Camp type = Camp.Player;
		
        // Only a random-kill buff carries an actor, so only then are its camp and configured name
        // id passed on. Other buffs pass name id 0, which hides the dead-character label.
        if(buff.BaseType == SceneBuff.SceneBuffType.RandomKillBuff)
        {
            type = actor.Attack.Camp;
            ConfigManager configManager = Singleton<ConfigManager>.Instance;
            CharacterConfig characterConfig = configManager.Character.FindConfigById(actor.Id);
            if(characterConfig != null)
            {
                cahrName = characterConfig.Name;
            }
        }
		
		buffItem.showEffect(cahrName,type);
	}
	
    private void OnBuffChanged(SceneBuff buff, BuffUpdateType type)
    {
        if(!gameObject.activeInHierarchy || type != BuffUpdateType.Add)
        {
            return;
        }
		
        // Random-kill and scene-HP buffs get no effect when added. Any other added buff triggers
        // the effect with no character name.
        if(buff.BaseType == SceneBuff.SceneBuffType.RandomKillBuff || buff.BaseType == SceneBuff.SceneBuffType.SceneHpBuff)
        {
            return;
        }

        buffItem.showEffect(0, Camp.Player);
    }
}
