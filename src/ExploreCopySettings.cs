/*
 * Maps ExploreCopySetting rows by MainId. Rows come from LoadConfig or from rebuilding the
 * dictionary out of _configList after Unity deserializes. Before serialization the list is
 * refilled from the dictionary values. Lookups depend on one of those fills having happened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExploreCopySettings : ISerializationCallbackReceiver
{
	/// <summary>
	/// Runtime dictionary only; the list is what Unity stores.
	/// </summary>
	private Dictionary<int, ExploreCopySetting> _configs;
	[SerializeField] private List<ExploreCopySetting> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExploreCopySetting>(path, "MainId");
	}

	public ExploreCopySetting GetConfigById(int id)
	{
		ExploreCopySetting config = null;
		// Misses return null, with a warning from GetConfigById when Global.DEBUG is set.
		_configs.TryGetValue(id, out config);

		if (config == null && Global.DEBUG) {
			Debug.LogWarning("Failed to find ExploreCopySetting config for: " + id);
		}

		return config;
	}

	public ExploreCopySetting FindConfigById(int id)
	{
		ExploreCopySetting config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExploreCopySetting> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExploreCopySetting>();

		for (int i = 0; i < _configList.Count; ++i) {
			// Duplicate MainId values make Add throw ArgumentException.
			_configs.Add(_configList[i].MainId, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExploreCopySetting>();
		_configList.AddRange(_configs.Values);
	}
}
