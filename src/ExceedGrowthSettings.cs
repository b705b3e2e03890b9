/*
 * Maps ExceedGrowthSetting rows by ID. Rows come from LoadConfig or from Unity deserializing
 * _configList into the dictionary. OnBeforeSerialize copies the dictionary values back into a
 * fresh list. Lookups need one of the two fill paths to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExceedGrowthSettings : ISerializationCallbackReceiver
{
	/// <summary>
	/// Runtime index only; Unity stores _configList instead.
	/// </summary>
	private Dictionary<int, ExceedGrowthSetting> _configs;
	[SerializeField] private List<ExceedGrowthSetting> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExceedGrowthSetting>(path, "ID");
	}

	public ExceedGrowthSetting GetConfigById(int id)
	{
		ExceedGrowthSetting config = null;
		// Returns null on a miss. GetConfigById also warns in debug builds, and FindConfigById
		// stays silent.
		_configs.TryGetValue(id, out config);

		if (Global.DEBUG && config == null) {
			Debug.LogWarning("Failed to find ExceedGrowthSetting config for: " + id);
		}

		return config;
	}

	public ExceedGrowthSetting FindConfigById(int id)
	{
		ExceedGrowthSetting config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExceedGrowthSetting> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExceedGrowthSetting>();

		for (int i = 0; i < _configList.Count; ++i) {
			// A duplicate ID makes Add throw ArgumentException.
			_configs.Add(_configList[i].ID, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExceedGrowthSetting>();
		_configList.AddRange(_configs.Values);
	}
}
