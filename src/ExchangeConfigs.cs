/*
 * Indexes ExchangeConfig rows by their Count field. Rows are loaded from a path or rebuilt from
 * the serialized list after Unity deserializes it. Before saving, the list is refreshed from the
 * dictionary. Lookups assume one of those fills has already happened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExchangeConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Built at load or deserialize time and not stored by Unity.
	/// </summary>
	private Dictionary<int, ExchangeConfig> _configs;
	[SerializeField] private List<ExchangeConfig> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExchangeConfig>(path, "Count");
	}

	public ExchangeConfig GetConfigById(int id)
	{
		ExchangeConfig config = null;
		// Both lookups yield null for unknown keys. GetConfigById only differs by logging under
		// Global.DEBUG.
		_configs.TryGetValue(id, out config);

		if (Global.DEBUG && config == null) {
			Debug.LogWarning("Failed to find ExchangeConfig config for: " + id);
		}

		return config;
	}

	public ExchangeConfig FindConfigById(int id)
	{
		ExchangeConfig config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExchangeConfig> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExchangeConfig>();

		for (int i = 0; i < _configList.Count; ++i) {
			// Repeated Count values throw ArgumentException from Add.
			_configs.Add(_configList[i].Count, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExchangeConfig>();
		_configList.AddRange(_configs.Values);
	}
}
