/*
 * Describes trial boss entries and keeps them in a dictionary keyed by Id. The dictionary is
 * filled in one of two ways: LoadConfig builds it from a config file using the "Id" column, or the
 * Unity serialization callbacks rebuild it from the serialized list. GetConfigById, FindConfigById
 * and Configs all read that dictionary, so one of those two paths must have run before any lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region AdvanceTrialBossConfig
[System.Serializable]
public class AdvanceTrialBossConfig
{
	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_opponent;
	[SerializeField]
	private int					_backId;
	[SerializeField]
	private int					_levelName;
	[SerializeField]
	private int					_time;
	[SerializeField]
	private int					_activeCondition;		//活动条件	（挑战关卡）
	[SerializeField]
	private int					_maxLevel;

	public int Id {
		get {
			return this._id;
		}
		set {
			_id = value;
		}
	}

	public int Opponent {
		get {
			return this._opponent;
		}
		set {
			_opponent = value;
		}
	}

	public int BackId {
		get {
			return this._backId;
		}
		set {
			_backId = value;
		}
	}

	public int LevelName {
		get {
			return this._levelName;
		}
		set {
			_levelName = value;
		}
	}

	public int Time {
		get {
			return this._time;
		}
		set {
			_time = value;
		}
	}

	public int ActiveCondition {
		get {
			return this._activeCondition;
		}
		set {
			_activeCondition = value;
		}
	}

	public int MaxLevel {
		get {
			return this._maxLevel;
		}
		set {
			_maxLevel = value;
		}
	}
}
#endregion

#region AdvanceTrialBossConfigs
[System.Serializable]
public class AdvanceTrialBossConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Not serialized itself; it stays null until LoadConfig or OnAfterDeserialize assigns it, and
	/// lookups before then throw.
	/// </summary>
	private Dictionary<int, AdvanceTrialBossConfig> _configs;
	[SerializeField]
	private List<AdvanceTrialBossConfig> _configList;
	
	public List<AdvanceTrialBossConfig> ConfigList {
		get {
			return this._configList;
		}
	}

	public void LoadConfig (string path)
	{
		// Replaces the whole dictionary, so entries from an earlier load or from deserialization
		// are dropped.
		_configs = ConfigLoader.Load<int, AdvanceTrialBossConfig>(path, "Id");
	}

	public AdvanceTrialBossConfig GetConfigById(int id)
	{
		AdvanceTrialBossConfig config = null;
		// A missing id leaves config null; this method returns null and, in debug builds, also
		// logs a warning, while FindConfigById returns null without logging.
		_configs.TryGetValue(id, out config);
		if (Global.DEBUG && config == null) Debug.LogWarning("Failed to find AdvanceTrialBossConfig config for: " + id);
		return config;
	}

	public AdvanceTrialBossConfig FindConfigById(int id)
	{
		AdvanceTrialBossConfig config = null;
		_configs.TryGetValue(id, out config);
		return config;
	}

	public Dictionary<int, AdvanceTrialBossConfig> Configs {get{return _configs;}}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, AdvanceTrialBossConfig>();
		for (int i = 0; i < _configList.Count; i++)
		{
			// Dictionary.Add throws on a repeated Id, so two list entries with the same Id make
			// deserialization fail.
			_configs.Add(_configList[i].Id, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		// The list is rebuilt from the dictionary values, so its order follows dictionary
		// enumeration rather than the earlier list order.
		_configList = new List<AdvanceTrialBossConfig>();
		_configList.AddRange(_configs.Values);
	}
}
#endregion
