/*
 * Indexes ExploreCopyConfig rows by CopyID and also exposes the serialized row list. The
 * dictionary comes from LoadConfig or from rebuilding _configList after Unity deserializes.
 * OnBeforeSerialize regenerates the list from the dictionary values, so the two views agree only
 * after one of those steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExploreCopyConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Runtime lookup table; Unity persists _configList.
	/// </summary>
	private Dictionary<int, ExploreCopyConfig> _configs;
	[SerializeField] private List<ExploreCopyConfig> _configList;

	public void LoadConfig(string path)
	{
		_configs = ConfigLoader.Load<int, ExploreCopyConfig>(path, "CopyID");
	}

	public ExploreCopyConfig GetConfigById(int id)
	{
		ExploreCopyConfig config = null;
		// Null is returned on a miss. GetConfigById adds a warning when Global.DEBUG is on.
		_configs.TryGetValue(id, out config);

		if (config == null && Global.DEBUG) {
			Debug.LogWarning("Failed to find ExploreCopyConfig config for: " + id);
		}

		return config;
	}

	public ExploreCopyConfig FindConfigById(int id)
	{
		ExploreCopyConfig config = null;
		_configs.TryGetValue(id, out config);

		return config;
	}

	public Dictionary<int, ExploreCopyConfig> Configs
	{
		get { return _configs; }
	}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, ExploreCopyConfig>();

		for (int i = 0; i < _configList.Count; ++i) {
			// Throws ArgumentException if a CopyID repeats.
			_configs.Add(_configList[i].CopyID, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		_configList = new List<ExploreCopyConfig>();
		_configList.AddRange(_configs.Values);
	}

    /// <summary>
    /// Returns the serialized list itself, not a copy. It reflects the rows as of the last
    /// deserialize or OnBeforeSerialize, so right after LoadConfig it may not match Configs.
    /// </summary>
    public List<ExploreCopyConfig> ConfigList
    {
        get { return _configList; }
    }
}
