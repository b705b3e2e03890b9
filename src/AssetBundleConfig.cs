/*
 * A ScriptableObject asset that stores bundle info as a serialized list but serves lookups by
 * bundle name from a dictionary. OnAfterDeserialize builds the dictionary, drops the list, and
 * decodes the stored key and iv bytes with ObscuredString.EncryptDecrypt into non-serialized
 * fields. OnBeforeSerialize rebuilds the list from the dictionary. CreateDefaultInstance makes an
 * empty config with 16-byte key and iv arrays.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleConfig : ScriptableObject, ISerializationCallbackReceiver
{
    public List<AssetBundleInfo> assetBundleList;
    private Dictionary<string, AssetBundleInfo> _assetBundleInfoDict;

    public byte[] obscuredKey;
    public byte[] obscuredIv;

    [NonSerialized]
    public byte[] key;

    [NonSerialized]
    public byte[] iv;

    /// <summary>
    /// Asset 文件夹下 assetBundle的config列表
    /// 这样只需要GetAssetBundleInfo()就可以获得对应AB的所有信息 包括依赖关系等
    /// </summary>
    public Dictionary<string, AssetBundleInfo> AssetBundleInfoDict { get { return _assetBundleInfoDict; } }

    /// <summary>
    /// An unknown name returns the default value of AssetBundleInfo, and names match
    /// case-sensitively with the default comparer.
    /// </summary>
    public AssetBundleInfo GetAssetBundleInfo(string abName)
    {
        AssetBundleInfo config;
        _assetBundleInfoDict.TryGetValue(abName, out config);
        return config;
    }

    public bool HasAssetBundleInfo(string abName)
    {
        return _assetBundleInfoDict.ContainsKey(abName);
    }

    public void OnAfterDeserialize()
    {
        _assetBundleInfoDict = new Dictionary<string, AssetBundleInfo>();
        for (var i = 0; i < assetBundleList.Count; i++)
        {
            var item = assetBundleList[i];
            // Add throws on a duplicate name, so two list entries with the same name stop
            // deserialization here, before key and iv are decoded.
            _assetBundleInfoDict.Add(item.name, item);
        }
        assetBundleList = null;

        this.key = CodeStage.AntiCheat.ObscuredTypes.ObscuredString.EncryptDecrypt(this.obscuredKey, string.Empty);
        this.iv = CodeStage.AntiCheat.ObscuredTypes.ObscuredString.EncryptDecrypt(this.obscuredIv, string.Empty);
    }

    public void OnBeforeSerialize()
    {
        // Rebuilds only when the list is gone, and the entries come out in the dictionary's
        // enumeration order rather than the original list order.
        if (assetBundleList == null && _assetBundleInfoDict != null)
        {
            assetBundleList = new List<AssetBundleInfo>(_assetBundleInfoDict.Values);
        }
    }

    /// <summary>
    /// key and iv are NonSerialized, so only the obscured arrays persist when the asset is saved.
    /// </summary>
    public void Init()
    {
        assetBundleList = null;
        _assetBundleInfoDict = new Dictionary<string, AssetBundleInfo>();
        this.obscuredKey = new byte[16];
        this.obscuredIv = new byte[16];
        this.key = new byte[16];
        this.iv = new byte[16];
    }

    public static AssetBundleConfig CreateDefaultInstance()
    {
        AssetBundleConfig config = ScriptableObject.CreateInstance<AssetBundleConfig>();
        config.Init();
        return config;
    }
}
