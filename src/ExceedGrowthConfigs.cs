/*
 * Keeps every ExceedGrowthConfig in a dictionary keyed by GrowthLevel. The dictionary is filled
 * either by LoadConfig from a path or by Unity deserializing _configList and rebuilding it, and
 * one of those must run before any lookup. Before serialization the list is regenerated from the
 * dictionary values so that both hold the same rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExceedGrowthConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Not serialized; recreated on every deserialize.
	/// </summary>
	private Dictionary<int, ExceedGrowthConfig> _configs;
	[SerializeField] private List<ExceedGrowthConfig> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExceedGrowthConfig>(path, "GrowthLevel");
	}

	public ExceedGrowthConfig GetConfigById(int id)
	{
		ExceedGrowthConfig config = null;
		// A miss leaves config null, and the caller gets null back; the Get variant only adds a
		// debug warning.
		_configs.TryGetValue(id, out config);

		if (Global.DEBUG && config == null) {
			Debug.LogWarning("Failed to find ExceedGrowthConfig config for: " + id);
		}

		return config;
	}

	public ExceedGrowthConfig FindConfigById(int id)
	{
		ExceedGrowthConfig config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExceedGrowthConfig> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExceedGrowthConfig>();

		for (int i = 0; i < _configList.Count; ++i) {
			// Dictionary.Add throws ArgumentException on a repeated GrowthLevel, which stops the
			// rebuild.
			_configs.Add(_configList[i].GrowthLevel, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExceedGrowthConfig>();
		_configList.AddRange(_configs.Values);
	}
}
