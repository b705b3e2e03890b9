/*
 * A MonoBehaviour that holds one group of character resource entries (head portrait, portrait and
 * prefab names per character id and grade) and adds itself to a static list while enabled. Awake
 * packs id and grade into one dictionary key, keeps the first entry for each key, then drops the
 * serialized list, so all later reads go through the dictionary. The static GetResource overloads
 * search the enabled groups in list order, and FindResource falls back from the requested stage to
 * lower ones. HasValidHeadPortrait checks a head portrait name against the group's atlas.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterResourceConfig:MonoBehaviour {
	#region PreviewRegion
    [HideInInspector]
    [SerializeField]
    private int _id;

    [HideInInspector]
    [SerializeField]
	private UIAtlas _headPortraitAtlas;

    [HideInInspector]
    [SerializeField]
    private UIAtlas _portraitAtlas;
    #endregion

    #region Serializeable
    [System.Serializable]
	public class CharacterResource
	{
		public int id;
		public int grade;
		public string headPortrait;
		public string portrait;	
		public string prefab;
		public string simplePrefab;
	}
	#endregion


	#region Public Vars
	public List<CharacterResource> characterConfigs;
	public Dictionary<int, CharacterResource> characterConfigDict = new Dictionary<int, CharacterResource>();
	#endregion
		
	#region ConfigList
	private static List<CharacterResourceConfig> _configList = new List<CharacterResourceConfig>();
	public static List<CharacterResourceConfig> ConfigList {
		get{
			return _configList;
		}
	}
	public List<CharacterResource> CharacterResourceList {
		get{return characterConfigs;}
	}
	public int Id 
    {
        get {return _id;}
    }
    public List<CharacterResource> ResourceList
    {
        get { return characterConfigs; }
    }
	#endregion

	#region MonoBehaviourLifecycle
	void Awake()
	{
        // With no serialized list the dictionary stays empty and every lookup in this group
        // misses.
        if (characterConfigs == null) return;

        for (int i = 0; i < characterConfigs.Count; ++i)
        {
            CharacterResource resource = characterConfigs[i];
            // Key is id + grade * 65536, e.g. id 7 at grade 1 gives 65543; it matches the keys
            // FindResource and GetHeadPortrait build.
            int id = resource.id + (resource.grade << 16);

            // The first entry for a key wins; later duplicates are skipped and only reported in
            // debug builds.
            if (!characterConfigDict.ContainsKey(id))
            {
                characterConfigDict.Add(id, resource);
            }
            else 
            {
                if (Global.DEBUG) Debug.LogWarning(string.Format("characterConfigs already contains char:{0} stage:{1}", resource.id, resource.grade));
            }
        }
        // From here on characterConfigs, CharacterResourceList and ResourceList return null; only
        // characterConfigDict holds the entries.
        characterConfigs = null;
	}

	void OnEnable()
	{
		_configList.Add(this);
	}

	void OnDisable()
	{
		_configList.Remove(this);
	}
	#endregion

	#region Public Methods
	public static CharacterResource GetResourceConfigByCharacterId(int characterId, int stage)
	{
		// Goes from character id to that character's ResourceId, then searches every enabled group
		// for it; an unknown character returns null without searching.
		CharacterConfigs charConfigs = Singleton<ConfigManager>.Instance.Character;
		CharacterConfig charConfig = charConfigs.GetConfigById(characterId);
		if (charConfig == null)
		{
			return null;
		}

		int resourceId = charConfig.ResourceId;
		return GetResource(resourceId, stage);
	}

	public static CharacterResourceConfig GetResourceConfig(int groupId)
	{
		List<CharacterResourceConfig> configList = ConfigList;
		for (int i = 0; i < configList.Count; ++i)
		{
			CharacterResourceConfig characterConfigs = configList[i];
			// First enabled group whose _id matches; on failure this logs with Debug.Log rather
			// than a warning.
			int id = characterConfigs._id;
			if (id == groupId)
			{
				return characterConfigs;
			}
		}
		if (Global.DEBUG) Debug.Log("Failed to find resource config group: " + groupId);
		return null;
	}

	public static CharacterResource GetResource(int groupId, int id, int grade)
	{	
		CharacterResourceConfig characterResConfig = GetResourceConfig(groupId);
		if (characterResConfig == null)
		{
			return null;
		}

		// Uses FindResource, so a missing grade falls back to a lower one in this group.
		CharacterResource characterResResource = characterResConfig.FindResource(id, grade);
        if (characterResResource == null && Global.DEBUG) Debug.LogWarning(string.Format("Failed to find character resource config for id {0}, grade {1}", id, grade));
        return characterResResource;
	}

	public static CharacterResource GetResource(int id, int stage = 0)
	{
		List<CharacterResourceConfig> configList = ConfigList;
		for (int i = 0; i < configList.Count; ++i)
		{
			CharacterResourceConfig config = configList[i];
			// The first group with a match at or below the stage wins, even if a later group has
			// the exact stage.
			CharacterResource result = config.FindResource(id, stage);
			if (result != null)
			{
				return result;
			}
		}
		if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find character resource config for id {0}, grade {1}", id, stage));
		return null;
	}

	public static CharacterResource GetResource(int id, int stage, out CharacterResourceConfig resourceConfig)
	{
		// Cleared first so the out group is null on every path that finds nothing.
		resourceConfig = null;
		List<CharacterResourceConfig> configList = ConfigList;
		for (int i = 0; i < configList.Count; ++i)
		{
			CharacterResourceConfig config = configList[i];
			CharacterResource result = config.FindResource(id, stage);
			if (result != null)
			{
				resourceConfig = config;
				return result;
			}
		}
		if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find character resource config for id {0}, grade {1}", id, stage));
		return null;
	}
	#endregion

	#region FindResource
	public CharacterResource FindResource(int id, int stage = 0)
	{
		CharacterResource resource = null;
		
		// Stage 2 with only a grade 0 entry tries keys for 2 and 1, then returns the grade 0
		// entry; when nothing matches, TryGetValue leaves resource null, so null is returned.
		for (int i = stage; i >= 0; --i)
		{
			int key = id + (i << 16);
			if (characterConfigDict.TryGetValue(key, out resource))
				break;
		}

		return resource;
	}

	public UIAtlas HeadPortraitAtlas {get {return _headPortraitAtlas;}}
	public UIAtlas	PortraitAtlas	{get {return _portraitAtlas;}}

	private string GetHeadPortrait(int charId, int stage) 
	{
		CharacterResource config;
		// Exact stage only, with no fallback; the stored id and grade must also equal the
		// requested ones.
		if (characterConfigDict.TryGetValue(charId + (stage << 16), out config) && config.id == charId && config.grade == stage)
		{
			return config.headPortrait;
		}
		return string.Empty;
	}

	public bool HasValidHeadPortrait(int charId, int stage)
	{
		string headPortrait = GetHeadPortrait(charId, stage);
		// An entry without a head portrait name, or no entry at all, counts as valid; false comes
		// only when a name exists but the atlas has no sprite for it, and then _headPortraitAtlas
		// must be assigned.
		if (string.IsNullOrEmpty(headPortrait))
		{
			return true;
		}
		
		UISpriteData sprite = _headPortraitAtlas.GetSprite(headPortrait);
		if (sprite == null)
		{
			return false;
		}
		
		return true;
	}

	public bool ContainsId(int itemId)
	{
		// Linear scan over all entries, matching the id at any grade.
		foreach (CharacterResource tempCharData in characterConfigDict.Values)
		{
			if(tempCharData.id==itemId)
			{
				return true;
			}
		}
		return false;
	}
	#endregion
}
