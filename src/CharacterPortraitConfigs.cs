/*
 * A MonoBehaviour that holds one group of character portrait entries, identified by _id, and adds
 * itself to a static list while enabled so that the static lookups can search every active group.
 * Awake packs each entry's id and grade into one dictionary key and moves the serialized portrait
 * list into a private cache; lookups go from key to entry, then from the entry's index to a
 * PortraitConfig. Textures are loaded through ResourceManager, with pending async requests counted
 * in _asyncLoadingCount and fetched textures kept in _loadedTextureList until UnloadTextures
 * releases them. A PortraitConfig with an empty portraitTextureName is how every lookup reports
 * not found.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class CharacterPortraitConfigs : MonoBehaviour 
{
	[SerializeField]
	private int _id;
	
	public List<CharacterPortraitConfig> characterConfigs;	
	public List<PortraitConfig> portraitConfigs;

	public string assetPath;
	public Dictionary<int, CharacterPortraitConfig> characterConfigDict = new Dictionary<int, CharacterPortraitConfig>();
	
	#region Prefab Caching
	private List<PortraitConfig> _portraitConfigs;
	#endregion
	
	#region ConfigList
	private static List<CharacterPortraitConfigs> _configsList = new List<CharacterPortraitConfigs>();
	public static List<CharacterPortraitConfigs> ConfigsList {get{return _configsList;}}
	#endregion
	
	#region Property
	public List<CharacterPortraitConfig> ConfigList {get{return characterConfigs;}}
	#endregion

	#region MonoBehaviour Awake..OnDisable
	void Awake()
	{
		for (int i = 0; i < characterConfigs.Count; ++i)
		{
			CharacterPortraitConfig cfg = characterConfigs[i];
			// Key is id + grade * 65536, so id 1005 at grade 2 gives 1005 + 131072 = 132077; ids
			// must stay within 0..65535 for different grades to get distinct keys, and Add throws
			// if two entries produce the same key.
			int id = cfg.id + (cfg.grade << 16);
			characterConfigDict.Add(id, cfg);
		}

		// After Awake, only _portraitConfigs holds the portrait entries and the public field is
		// null, so Awake must run before any lookup indexes the cache.
		_portraitConfigs = portraitConfigs;
		portraitConfigs = null;

		// Strips "(Clone)" from the GameObject name, so an instance named "Portraits(Clone)" uses
		// "Portraits" as the prefab name it passes to ResourceManager.
		prefabName = this.name.Replace("(Clone)", string.Empty);
	}

	void OnEnable()
	{
		// Groups sit in the static list in enable order, and every static search returns the first
		// match in that order.
		_configsList.Add(this);
	}

	void OnDisable()
	{
		_configsList.Remove(this);
	}
	#endregion

	public static void UnLoadPortraitConfig()
	{
		// Releases the cached textures and the prefab of every enabled group.
		List<CharacterPortraitConfigs> configList = ConfigsList;
		for (int i = 0; i < configList.Count; ++i)
		{
			var charConfig = configList[i];

			charConfig.UnloadTextures();
		}
	}

	#region FindConfig
	public static CharacterPortraitConfigs GetConfigs(int groupId)
	{
		List<CharacterPortraitConfigs> configList = ConfigsList;
		// Linear search for the first enabled group whose _id equals groupId; returns null, with a
		// debug warning, when none matches.
		for (int i = 0; i < configList.Count; ++i)
		{
			CharacterPortraitConfigs characterPortraitConfigs = configList[i];
			int id = characterPortraitConfigs._id;
			if (id == groupId)
			{
				return characterPortraitConfigs;
			}
		}

		if (Global.DEBUG) Debug.LogWarning("Failed to find character portrait config group: " + groupId);
		return null;
	}

	// base on a given id & grade, output a portrait config
	public static PortraitConfig GetConfig(int groupId, int id, int grade)
	{
		CharacterPortraitConfigs characterPortraitConfigs = GetConfigs(groupId);
		if (characterPortraitConfigs == null)
		{
			// A missing group yields a default PortraitConfig whose IsValid is false, so callers
			// test IsValid rather than null.
			return new PortraitConfig();
		}

		PortraitConfig portraitConfig = characterPortraitConfigs.FindConfig(id, grade);
		if (!portraitConfig.IsValid && Global.DEBUG) 
        {
            Debug.LogWarningFormat ("Failed to find character portrait config for id {0}, grade {1}", id, grade);
        }
		return portraitConfig;
	}

	// use indexId & headId to search
	public static PortraitConfig GetArchiveConfig(int id, int headId, out CharacterPortraitConfigs characterPortraitConfigs)
	{
		List<CharacterPortraitConfigs> configList = ConfigsList;
		for (int i = 0; i < configList.Count; ++i)
		{
			// The first enabled group holding an entry with this index and head id wins, and the
			// out parameter is set to that group.
			PortraitConfig portraitConfig = configList[i].FindArchiveConfig(id, headId);
			if (portraitConfig.IsValid)
			{
				characterPortraitConfigs = configList[i];
				return portraitConfig;
			}
		}
		
		if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find character protrait config for indexId {0}, headId {1}", id, headId));
		// On failure the out group is null and an invalid PortraitConfig is returned.
		characterPortraitConfigs = null;
		return new PortraitConfig();
	}

	// given char id and stage, search each config group; within a group fall back to the previous stages
	public static PortraitConfig GetConfig(int id, int stage, out CharacterPortraitConfigs characterPortraitConfigs)
	{
		List<CharacterPortraitConfigs> configList = ConfigsList;
		for (int i = 0; i < configList.Count; ++i)
		{
			CharacterPortraitConfigs config = configList[i];
			// A group that matches only a lower stage still wins over a later group that has the
			// exact stage.
			PortraitConfig portraitConfig = config.FindConfig(id, stage);
			if (portraitConfig.IsValid)
			{
				characterPortraitConfigs = config;
				return portraitConfig;
			}
		}
		
		if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find character protrait config for id {0}, grade {1}", id, stage));
		characterPortraitConfigs = null;
		return new PortraitConfig();
	}

	#region FindConfig by id and stage
	public PortraitConfig FindConfig(int id, int stage = 0)
	{
		CharacterPortraitConfig dataObj = null;
		// Tries the requested stage and then each lower one down to 0, so stage 3 checks the keys
		// for stages 3, 2, 1 and 0; a negative stage skips the loop and returns an invalid config.
		for (int i = stage; i >= 0; --i)
		{
			int key = id + (i << 16);
			if (characterConfigDict.TryGetValue(key, out dataObj))
			{
				// The entry's index must be a valid position in _portraitConfigs, or this throws.
				return _portraitConfigs[dataObj.index];
			}
		}

		return new PortraitConfig();
	}

	// archive only. use index id and head id to search
	public PortraitConfig FindArchiveConfig(int id, int headId)
	{
		int cnt = characterConfigs.Count;
		for (int i = 0; i < cnt; ++i)
		{
			CharacterPortraitConfig conf = characterConfigs[i];
			// index is used both as the match value and as the position in _portraitConfigs, and
			// id is compared against headId.
			if (conf.index == id && conf.id == headId)
			{
				return _portraitConfigs[conf.index];
			}
		}
		
		return new PortraitConfig();
	}
	#endregion

	#endregion

	#region LoadTextures
	private string prefabName;
	public void LoadTextures()
	{
		// Synchronous prefab load keyed by prefabName; the result is not stored in this object.
		Singleton<ResourceManager>.Instance.LoadPrefab<CharacterPortraitConfigs>(prefabName, false);
	}

	private int _asyncLoadingCount = 0;
	public void LoadTexturesAsync()
	{
		if (Singleton<ResourceManager>.Instance.LoadPrefabAsync<CharacterPortraitConfigs>(prefabName, 
			ResourcePriority.High, 
			false, 
			OnTextureLoaded))
		{
			// The counter rises only when ResourceManager accepts the request, and each accepted
			// request is matched by one decrement in OnTextureLoaded.
			_asyncLoadingCount++;
		}
	}

	public void UnloadTextures()
	{
		// Each cached texture is released with Resources.UnloadAsset before the cache is cleared,
		// then the prefab is unloaded.
		for (int i = 0; i < _loadedTextureList.Count; ++i)
		{
			Texture texture = _loadedTextureList[i];
			Resources.UnloadAsset(texture);
		}
		_loadedTextureList.Clear();

		Singleton<ResourceManager>.Instance.UnloadPrefab(prefabName);
		// Resetting to 0 makes IsFinishAsyncLoading read true straight after unloading.
		_asyncLoadingCount = 0;
	}
	#endregion

	private List<Texture> _loadedTextureList = new List<Texture>();

	public void LoadTexture(int id, int stage)
	{
		PortraitConfig portraitConfig = FindConfig(id, stage); 
		if (!portraitConfig.IsValid)
		{
			return;
		}

		// Textures loaded this way are not added to _loadedTextureList, so GetTexture does not
		// find them in the cache.
		Singleton<ResourceManager>.Instance.LoadPrefab<Texture>(portraitConfig.portraitTextureName, false);
	}

	public Texture GetTexture(string textureName)
	{
		// Cache hit by exact texture name returns the already loaded texture without touching
		// ResourceManager.
		for (int i = 0; i < _loadedTextureList.Count; ++i)
		{
			var texture = _loadedTextureList[i];
			if (texture.name == textureName)
			{
				return texture;
			}
		}

		Texture result = null;
		// Removes the last three characters of the name; a name shorter than three characters
		// makes Substring throw.
		string fileNameNoExt = textureName.Substring(0, textureName.Length-3);
		ResourcePathConfig.ResourcePath resourcePath = ResourceManager.GetResourcePath(prefabName);	
		string assetBundleName = string.Empty;	
		// A bundle name "<assetBundleName>.<trimmed name>" is built only when prefabName has a
		// resource path with a name; otherwise an empty bundle name is passed.
		if (!string.IsNullOrEmpty(resourcePath.name))
		{
			assetBundleName = resourcePath.assetBundleName;
			assetBundleName = string.Format("{0}.{1}", assetBundleName, fileNameNoExt);
		}
		
		result = Singleton<ResourceManager>.Instance.LoadTextureAsset(textureName, assetBundleName, true);
		if (result != null)
		{
			// Only successful loads are cached, so a failed name is tried again on every call.
			_loadedTextureList.Add(result);
		}
		else
		{
            if (Global.DEBUG) Debug.LogWarningFormat("Can't Get Texture path:{0}  textureName:{1}", assetPath, textureName);
		}
		
		return result;
	}

	public void LoadTextureAsync(int id, int stage)
	{
		PortraitConfig portraitConfig = FindConfig(id, stage);
		if (!portraitConfig.IsValid) 
		{
			return;
		}

		// Same counting as LoadTexturesAsync: only an accepted request is counted and later
		// balanced by OnTextureLoaded.
		if (Singleton<ResourceManager>.Instance.LoadPrefabAsync<Texture>(portraitConfig.portraitTextureName, ResourcePriority.High, false, OnTextureLoaded))
		{
			_asyncLoadingCount++;
		}
	}

	public bool IsFinishAsyncLoading
	{
		// True when every accepted async request has called back.
		get { return _asyncLoadingCount == 0; }
	}

	private void OnTextureLoaded(UnityEngine.Object prefab, object param = null)
	{
		_asyncLoadingCount--;
	}
	
    #region PortraitConfig
	[Serializable]
	public struct PortraitConfig
	{
        public string portraitTextureName;
		public Texture paletteTexture;
		public Vector2 offset;

		private string _portrait;		
		private string _paletteTexture;

		/// <summary>
		/// A default struct has a null texture name, so it is invalid; this is the not-found signal
		/// every lookup in this class returns.
		/// </summary>
		public bool IsValid {get {return !string.IsNullOrEmpty(portraitTextureName);}}
        public string Portrait {get{return _portrait;}}
		public string PaletteTexture {get{return _paletteTexture;}}

		/// <summary>
		/// The two private strings are set only here; Unity does not serialize private fields
		/// without SerializeField, so they stay null until Init is called.
		/// </summary>
		public void Init(string portrait, string paletteTexture)
		{
			_portrait = portrait;
			_paletteTexture = paletteTexture;
		}
	}
	#endregion

	#region CharacterPortraitConfig
	[Serializable]
	public class CharacterPortraitConfig 
	{
		public int id;
		public int grade;
		/// <summary>
		/// Position of this entry's portrait in _portraitConfigs.
		/// </summary>
		public int index;
	}
	#endregion
}
