/*
 * Stores ExchangeSetting rows by ConfigID. The dictionary is filled by LoadConfig or rebuilt from
 * _configList when Unity deserializes. OnBeforeSerialize writes the values back into a new list.
 * Either fill path must run before a lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExchangeSettings : ISerializationCallbackReceiver
{
	/// <summary>
	/// Not serialized; _configList is the persisted form.
	/// </summary>
	private Dictionary<int, ExchangeSetting> _configs;
	[SerializeField] private List<ExchangeSetting> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExchangeSetting>(path, "ConfigID");
	}

	public ExchangeSetting GetConfigById(int id)
	{
		ExchangeSetting config = null;
		// A missing ConfigID returns null. In debug builds, GetConfigById also logs a warning.
		_configs.TryGetValue(id, out config);

		if (Global.DEBUG && config == null) {
			Debug.LogWarning("Failed to find ExchangeSetting config for: " + id);
		}

		return config;
	}

	public ExchangeSetting FindConfigById(int id)
	{
		ExchangeSetting config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExchangeSetting> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExchangeSetting>();

		for (int i = 0; i < _configList.Count; ++i) {
			// Add throws ArgumentException if two rows share a ConfigID.
			_configs.Add(_configList[i].ConfigID, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExchangeSetting>();
		_configList.AddRange(_configs.Values);
	}
}
