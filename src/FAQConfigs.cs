/*
 * Keeps FAQConfig rows keyed by FAQID, loaded from a path or rebuilt from the serialized list, and
 * adds a second view that groups rows by FAQType. That grouping is built lazily from _configList
 * on the first GetConfigyByType call. It is then cached for the object's life, so it reflects the
 * list as it stood at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FAQConfigs : ISerializationCallbackReceiver
{
	private Dictionary<int, FAQConfig> _configs;
	[SerializeField] private List<FAQConfig> _configList;
	/// <summary>
	/// Not serialized and never rebuilt once created; null means it has not been built yet.
	/// </summary>
	private Dictionary<int, List<FAQConfig>> _typeConfigs;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, FAQConfig>(path, "FAQID");
	}

	public FAQConfig GetConfigById(int id)
	{
		FAQConfig config = null;
		_configs.TryGetValue(id, out config);

		if (Global.DEBUG && config == null) {
			Debug.LogWarning("Failed to find FAQConfig config for: " + id);
		}

		return config;
	}

	public FAQConfig FindConfigById(int id)
	{
		FAQConfig config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, FAQConfig> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, FAQConfig>();

		for (int i = 0; i < _configList.Count; ++i) {
			_configs.Add(_configList[i].FAQID, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<FAQConfig>();
		_configList.AddRange(_configs.Values);
	}

	public List<FAQConfig> GetConfigyByType(int typeId)
	{
		// The grouping is built from _configList, not _configs, so the list must already be
		// populated by deserialization or OnBeforeSerialize.
		if (_typeConfigs == null) {
			InitTypeConfigs();
		}

		List<FAQConfig> config;
		if (_typeConfigs.TryGetValue(typeId, out config)) {
			// Returns the cached list itself; a caller that modifies it changes what later calls
			// see.
			return config;
		}
        
		if (Global.DEBUG) {
			Debug.LogWarning("FAQConfigs: not exist config list type id: " + typeId);
		}

		// An unknown type id gives null, not an empty list.
		return null;
	}

	public List<FAQConfig> ConfigList
	{
		get { return _configList; }
	}

	private void InitTypeConfigs()
	{
		List<FAQConfig> list = null;
		_typeConfigs = new Dictionary<int, List<FAQConfig>>();
		for (int index = 0; index < _configList.Count; index++) {
			list = null;
			FAQConfig config = _configList[index];
			// Rows keep their _configList order within each type. For example, rows with types 2,
			// 1, 2 give type 2 the list [first, third].
			if (_typeConfigs.TryGetValue(config.FAQType, out list)) {
				list.Add(config);
			} else {
				list = new List<FAQConfig>();
				list.Add(config);
				_typeConfigs.Add(config.FAQType, list);
			}
		}
	}
}
