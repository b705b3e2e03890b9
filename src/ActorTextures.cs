/*
 * Loads the Texture2D assets named in three string arrays into three matching lists, for the
 * bundle found from this GameObject's name. Load refills each list that is empty or holds a
 * destroyed entry, and reports whether any list was refilled. Unload frees the assets of the main
 * texture list and empties all three lists. BundleName looks up the bundle once and caches it. For
 * bundle names containing "a.s.c", GetFinalBundleName swaps some texture names between "normal"
 * and "safe" paths before ResourceManager loads them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色纹理记录类。
/// 用于管理所有需要动态切换的角色纹理。
/// 静态加载，仅用于切换模型换装使用。
/// </summary>
public class ActorTextures : MonoBehaviour
{
    public string[] textureName;
    public string[] paletteColorTextureName;
    public string[] alphaTextureName;
    public string assetPath;

    private List<Texture2D> _textureList = new List<Texture2D>();
    private List<Texture2D> _paletteColorTextureList = new List<Texture2D>();
    private List<Texture2D> _alphaTextureList = new List<Texture2D>();

    private string _bundleName = string.Empty;

    /// <summary>
    /// Parses only the last character, e.g. "body_pI_3" gives 3. An empty name makes Substring
    /// throw, and a non-digit last character makes int.Parse throw, so only single-digit suffixes 0
    /// to 9 work.
    /// </summary>
    public int GetPCIndex(string pIName)
    {
        string strIndex = pIName.Substring(pIName.Length - 1, 1);
        return int.Parse(strIndex);
    }

    public List<Texture2D> TextureList
    {
        get { return _textureList; }
    }

    public List<Texture2D> PaletteColorTextureList
    {
        get { return _paletteColorTextureList; }
    }

    public List<Texture2D> AlphaTextureList
    {
        get { return _alphaTextureList; }
    }

    /// <summary>
    /// A name array with no entries yields an empty list, so that list counts as unloaded and is
    /// reloaded, returning true, on every call.
    /// </summary>
    public bool Load()
    {
        bool isLoad = false;
        if (_textureList.Count == 0 || HsNullItem(_textureList))
        {
            isLoad = true;
            _textureList = LoadTextures(textureName);
        }
        if (_paletteColorTextureList.Count == 0 || HsNullItem(_paletteColorTextureList))
        {
            isLoad = true;
            _paletteColorTextureList = LoadTextures(paletteColorTextureName);
        }
        if (_alphaTextureList.Count == 0 || HsNullItem(_alphaTextureList))
        {
            isLoad = true;
            _alphaTextureList = LoadTextures(alphaTextureName);
        }

        return isLoad;
    }

    /// <summary>
    /// If the bundle is not known to AssetBundleManager, no texture is loaded and the list comes
    /// back empty.
    /// </summary>
    private List<Texture2D> LoadTextures(string[] textureNameList)
    {
		List<Texture2D> textureList = new List<Texture2D>();

        string bundleName = string.Empty;
        bool hasAssetBundle = false;
        { bundleName = BundleName; hasAssetBundle = AssetBundleManager.Instance.HasAssetBundle(bundleName); }

		for (int i = 0; i < textureNameList.Length; ++i)
		{
			string texturePrefabName = textureNameList[i];
			Texture2D textureAsset = null;
            string texturePath = string.Empty;
			if (hasAssetBundle)
			{
				string rawTextureName = GetFinalBundleName(texturePrefabName, bundleName);
				textureAsset = ResourceManager.Instance.LoadTextureAsset(texturePrefabName, rawTextureName, true) as Texture2D;
			}
	
			// Failed names are skipped rather than stored as null, so list positions can drift
			// from the positions in the name array.
			if (textureAsset != null)
			{
				textureList.Add(textureAsset);
			}
			else if (Global.DEBUG)
			{
				Debug.LogWarningFormat("LoadTextures prefabName :{0} failed asset not in assetBundle:{1} gameObject:{2} path:{3}",
					texturePrefabName, bundleName, gameObject.name, texturePath);
			}
        }

        return textureList;
    }

    public void Unload()
    {
        UnLoadTextureAsset();
    }

    /// <summary>
    /// Unity's overloaded == makes a destroyed texture compare equal to null, so this also catches
    /// textures unloaded behind this component.
    /// </summary>
    private static bool HsNullItem(List<Texture2D> textureList)
    {
        for(int i = 0, c = textureList.Count; i < c; ++i)
        {
            if (textureList[i] == null)
                return true;
        }

        return false;
    }

    private void UnLoadTextureAsset()
    {
        // Loads first when nothing is held yet. Of the three lists, only the main one is passed to
        // Resources.UnloadAsset; the palette and alpha lists are just emptied.
        if (_textureList.Count == 0) Load();
        
        for (int i = 0; i < _textureList.Count; ++i)
        {
            Texture2D textureAsset = _textureList[i];
            if (textureAsset != null)
            {
                Resources.UnloadAsset(textureAsset);
            }
            else if (Global.DEBUG)
            {
                Debug.LogFormat("texturePrefab:{0} has nullItem ", gameObject.name);                
            }
        }

        _textureList.Clear();
        _paletteColorTextureList.Clear();
        _alphaTextureList.Clear();
    }

    private string BundleName
    {
        get
        {
            // A failed lookup leaves the cache empty, so every later access repeats the lookup and
            // logs the error again.
            if (string.IsNullOrEmpty(_bundleName))
            {
                string prefabName = gameObject.name;
                var pathInfo = ResourceManager.GetResourcePath(prefabName);
                if (pathInfo.name != string.Empty)
                {
                    _bundleName = pathInfo.assetBundleName.ToLower();
                }
                else
                {
                    Debug.LogError(string.Format("Can't find ResourcePath for:{0}", prefabName));
                }
            }
            return _bundleName;
        }
    }

    private string GetFinalBundleName(string textureName, string bundleName)
    {
        // Example: with bundle "a.s.c_normal", texture "hero_pC_0" maps to "a.s.c_safe". With
        // bundle "a.s.c_safe", texture "card_etc" maps to "a.s.c_normal". Any other pair comes
        // back unchanged.
        if (!bundleName.Contains("a.s.c")) // 恶搞的AA换装状态ab。stand联动a.s.c
            return bundleName;

        string rawTextureName = bundleName;
        if (textureName.Contains("_pC_0") || textureName.Contains("_pI_0")) //普通衣服的贴图绝对在safe目录下
        {
            if (rawTextureName.Contains("normal"))
            {
                // Replace changes every occurrence of "normal" in the name, not only the folder
                // part.
                rawTextureName = rawTextureName.Replace("normal", "safe");
            }
        }
        else if (textureName.Contains("etc") && rawTextureName.Contains("safe")) //卡片大图以及Pass大图放在normal目录下
        {
            rawTextureName = rawTextureName.Replace("safe", "normal");
        }

        return rawTextureName;
    }
}
