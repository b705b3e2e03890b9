/*
 * Draws an HP bar, an MP bar and optional camp or skeleton icons above one actor in the HUD.
 * SetActor tears down any previous actor. Init then waits one frame before it fills the bars,
 * attaches the follow target and subscribes to the actor's health and mana events. UnInit reverses
 * this and hides the bar. The initialized flag guards UnInit, so it unsubscribes only after Init
 * has run, and until Init finishes the widgets are kept nearly transparent instead of inactive.
 */
using UnityEngine;
using System.Collections;

public class HpBar : MonoBehaviour 
{
    public UIProgressBar hpBar;
    public UIProgressBar mpBar;
    public Vector3 hpBarOffset = new Vector3(0.0f, 0.0f, 0.0f);
	public UISprite campSp;
	public UIWidget campSpRestrain;
	public UISprite skeletonBloder;
	public UIProgressBar staticHpBar;//静态血条(敌方羁绊住宅用)

    private bool initialized = false;
    private ActorBasicState _actor;
    private UIFollowTarget _followTarget;
	
	public ActorBasicState Actor
	{
        get
		{
            return _actor;
        }
    }
    
    void Awake()
    {
        if(hpBar == null || mpBar == null)
        {
            Debug.LogError("No Hp bar binded!");
        }

        _followTarget = GetComponent<UIFollowTarget>();
		campSp.gameObject.SetActive(false);
		skeletonBloder.gameObject.SetActive(false);
    }

    private void SetActiveChild(bool isActive)
    {
        // The hidden state uses alpha 0.004, not 0, and leaves the GameObjects active.
        float alpha = isActive ? 1.0f : 0.004f;
        if(hpBar != null)
        {
            hpBar.alpha = alpha;
        }

        if(mpBar != null)
        {
            mpBar.alpha = alpha;
        }

		if(campSp != null)
		{
			campSp.alpha = alpha;
		}

		if(campSpRestrain != null)
		{
			campSpRestrain.alpha = alpha;
		}

		if(skeletonBloder != null)
		{
			skeletonBloder.alpha = alpha;
		}
    }

    public void SetActor(ActorBasicState actor)
    {        
        // Stops a pending Init from an earlier call, so only one Init subscribes for the current
        // actor.
        StopAllCoroutines();
        // UnInit acts only if the earlier Init finished. If it had not finished, the old actor was
        // never subscribed.
        if(_actor != null)
        {
            UnInit();
        }
		
        if(actor == null)
        {
            return;
        }
        
		_actor = actor;
		gameObject.SetActive(true);

		SetActiveChild(false);
        StartCoroutine(Init());				
    }

    IEnumerator Init()
    {		
        // Values, the attach point and the config are read one frame after SetActor, not at once.
        yield return null;

        initialized = true;

        // The handlers ignore their arguments and read the current values, so a zero delta just
        // refreshes the bars.
        OnHealthChanged(0.0f, ActorBasicState.HpChangeMiscType.Default);
        OnManaChanged(0.0f);

        if(_followTarget != null)
        {
            var attachPoint = _actor.AttachPoint;
            _followTarget.Target = attachPoint.BaseTransform;
            _followTarget.targetOffset = hpBarOffset + attachPoint.LocalFloorOffset;
            _followTarget.UpdatePos();
        }
		
		SetActiveChild(true);
		
		SystemGlobalConfig sgc = SystemGlobalConfigs.GetSystemGlobalConfig(Singleton<GameManager>.Instance.Battle.CurBattleSystemType);
		// An EnableRestrain value of 1 turns on the restrain widget and icon. Any other value
		// leaves the widget at near-zero alpha.
		bool isEnabelRestrain = (sgc.EnableRestrain == 1)? true:false;
		if(campSpRestrain != null)
		{
			campSpRestrain.alpha = isEnabelRestrain?1.0f:0.004f;
		}
		
		// A skeleton-form actor shows its skeleton stage icon and never the restrain icon, even
		// when restrain is enabled.
		bool isSkeleton = _actor.FormType == FormType.Skeleton;
		if(isSkeleton)
		{
			SetSkeletonImg();
		}		
		else if(isEnabelRestrain)
		{
			SetRestrainImg();
		}
		
        _actor.OnHealthChangedEvent += OnHealthChanged;
        _actor.OnManaChangedEvent += OnManaChanged;
    }
	
	//骨头形态
	private void SetSkeletonImg()
	{
		if(skeletonBloder != null)
		{
			ResourceConfig rc;
			// The border sprite changes only when a resource config is found. campSp is hidden
			// either way.
			ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.SoulSkeletonStage,_actor.SkeletonStage,out rc);
			if(rc != null)
			{
				skeletonBloder.atlas = rc.IconAtlas;
				skeletonBloder.spriteName = resource.iconSprite;
				skeletonBloder.gameObject.SetActive(true);	
			}
		}
		
		campSp.gameObject.SetActive(false);
	}
	
	//血条角色羁绊类型
	private void SetRestrainImg()
	{
		if(campSp != null)
		{
			ConfigManager configManager = Singleton<ConfigManager>.Instance;
			int id = _actor.Id;
			// The restrain icon id comes from the character's Restrain value through the icon
			// config. With no character config or resource, campSp is left as it was, but the
			// skeleton border is still hidden.
			CharacterConfig config = configManager.Character.GetConfigById(id);
			if(config != null)
			{
				int iconId = configManager.IconConfig.GetIconId(IconSystemId.Restrain, config.Restrain);
				ResourceConfig rc;
				ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Icon,iconId,out rc);
				if(resource != null)
				{
					campSp.atlas = rc.IconAtlas;
					campSp.spriteName = resource.iconSprite;
					campSp.gameObject.SetActive(true);
				}
			}
		}
				
		skeletonBloder.gameObject.SetActive(false);
	}

    void UnInit()
    {
        if(!initialized)
        {
            return;
        }

        initialized = false;
        if(_actor != null)
        {
            _actor.OnHealthChangedEvent -= OnHealthChanged;
            _actor.OnManaChangedEvent -= OnManaChanged;
            _actor = null;
        }

        if(_followTarget != null)
        {
            _followTarget.Target = null;
        }
		
		if(campSp != null)
		{
			campSp.gameObject.SetActive(false);
		}

		gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if(!initialized)
        {
            return;
        }

        UnInit();
    }

    void OnHealthChanged(float delta, ActorBasicState.HpChangeMiscType type)
    {
        // Fills the bar with Health divided by MaxHealth. For example, 250 / 1000 gives 0.25.
        hpBar.value = _actor.Health / _actor.MaxHealth;
        if (staticHpBar != null) {
            float maxStaticHpTemp = _actor.MaxStaticHp;
            // A zero MaxStaticHp gives 0 instead of dividing by zero.
            staticHpBar.value = maxStaticHpTemp == 0 ? 0 : _actor.StaticHp / _actor.MaxStaticHp;
        }
    }

    void OnManaChanged(float delta)
    {
        mpBar.value = _actor.Mana / _actor.MaxMana;
    }
}
