/*
 * Keeps ExploreCopyEventConfig rows keyed by EventID. The dictionary is filled from a path by
 * LoadConfig or rebuilt from _configList once Unity deserializes. OnBeforeSerialize writes the
 * values back into a new list. A lookup before either fill path has run has no dictionary to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExploreCopyEventConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Not serialized; rebuilt on each deserialize.
	/// </summary>
	private Dictionary<int, ExploreCopyEventConfig> _configs;
	[SerializeField] private List<ExploreCopyEventConfig> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExploreCopyEventConfig>(path, "EventID");
	}

	public ExploreCopyEventConfig GetConfigById(int id)
	{
		ExploreCopyEventConfig config = null;
		// Unknown ids yield null. Only GetConfigById warns, and only in debug builds.
		_configs.TryGetValue(id, out config);

		if (config == null && Global.DEBUG) {
			Debug.LogWarning("Failed to find ExploreCopyEventConfig config for: " + id);
		}

		return config;
	}

	public ExploreCopyEventConfig FindConfigById(int id)
	{
		ExploreCopyEventConfig config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExploreCopyEventConfig> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExploreCopyEventConfig>();

		for (int i = 0; i < _configList.Count; ++i) {
			// A repeated EventID makes Add throw ArgumentException.
			_configs.Add(_configList[i].EventID, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExploreCopyEventConfig>();
		_configList.AddRange(_configs.Values);
	}
}
