/*
 * Describes trial level entries (scene, power ratio, time, recommended power, rewards, stars and
 * victory text) and keeps them keyed by Id. Entries are loaded either by LoadConfig from a config
 * file or rebuilt from the serialized list by the Unity serialization callbacks. GetConfig maps a
 * challenge level id onto the level entry that covers its block of ten, then looks it up like
 * GetConfigById.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region AdvanceTrialLevelConfig
[System.Serializable]
public class AdvanceTrialLevelConfig
{
	[SerializeField]
	private int					_id;			//关卡id
	[SerializeField]
	private int					_scene;
	[SerializeField]
	private int					_basePowerRatio;		//战力系数
	[SerializeField]
	private int					_time;
	[SerializeField]
	private int					_recommendFightAbility;
	[SerializeField]
	private RewardItem[]		_rewardItemId;
	[SerializeField]
	private int					_rewardStars;
	[SerializeField]
	private int					_victoryTargetTextID;

	
	public void ParseRewardItemId(string text)
	{
		// Replaces the reward array with one parsed from the text; each element is a RewardItem.
		_rewardItemId = ConfigLoader.ParseArrayOfStruct<RewardItem>(text);
	}

	//	properties
	public int Id {
		get {
			return this._id;
		}
		set {
			_id = value;
		}
	}

	public int Scene {
		get {
			return this._scene;
		}
		set {
			_scene = value;
		}
	}

	public int BasePowerRatio {
		get {
			return this._basePowerRatio;
		}
		set {
			_basePowerRatio = value;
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

	public int RecommendFightAbility {
		get {
			return this._recommendFightAbility;
		}
		set {
			_recommendFightAbility = value;
		}
	}

	public RewardItem[] RewardItemId {
		get {
			return this._rewardItemId;
		}
		set {
			_rewardItemId = value;
		}
	}

	public int RewardStars {
		get {
			return _rewardStars;
		}
		set {
			_rewardStars = value;
		}
	}

	public int VictoryTargetTextID {
		get {
			return _victoryTargetTextID;
		}
		set {
			_victoryTargetTextID = value;
		}
	}
}
#endregion

#region AdvanceTrialLevelConfigs
[System.Serializable]
public class AdvanceTrialLevelConfigs : ISerializationCallbackReceiver
{
	/// <summary>
	/// Not serialized itself; it is null until LoadConfig or OnAfterDeserialize fills it, and every
	/// lookup reads it.
	/// </summary>
	private Dictionary<int, AdvanceTrialLevelConfig> _configs;
	[SerializeField]
	private List<AdvanceTrialLevelConfig> _configList;
	
	public List<AdvanceTrialLevelConfig> ConfigList {
		get {
			return this._configList;
		}
	}

	// 根据挑战关卡的id返回对应的试炼之地的配置
	public AdvanceTrialLevelConfig GetConfig (int id)
	{
		// Integer division snaps the id down to the first id of its block: ids 1 to 10 give 1, id
		// 23 gives 22/10*10+1 = 21, and id 0 gives (-1)/10 = 0, so also 1.
		int levelId = (id - 1)/10 * 10 + 1;	//每10个挑战关卡id对应一个试炼之地配置,从1开始
		// Uses the logging lookup, so an id whose block start has no entry returns null and, in
		// debug builds, logs a warning.
		return GetConfigById(levelId);
	}

	public void LoadConfig (string path)
	{
		// Replaces the whole dictionary with entries keyed on the "Id" column.
		_configs = ConfigLoader.Load<int, AdvanceTrialLevelConfig>(path, "Id");
	}

	public AdvanceTrialLevelConfig GetConfigById(int id)
	{
		AdvanceTrialLevelConfig config = null;
		_configs.TryGetValue(id, out config);
		if (Global.DEBUG && config == null) Debug.LogWarning("Failed to find AdvanceTrialLevelConfig config for: " + id);
		return config;
	}

	//means find config not strictly
	public AdvanceTrialLevelConfig FindConfigById(int id)
	{
		AdvanceTrialLevelConfig config = null;
		_configs.TryGetValue(id, out config);
		return config;
	}

	public Dictionary<int, AdvanceTrialLevelConfig> Configs {get{return _configs;}}

	public void OnAfterDeserialize()
	{
		_configs = new Dictionary<int, AdvanceTrialLevelConfig>();
		for (int i = 0; i < _configList.Count; i++)
		{
			// Dictionary.Add throws on a repeated Id, so duplicate list entries make
			// deserialization fail.
			_configs.Add(_configList[i].Id, _configList[i]);
		}
	}

	public void OnBeforeSerialize()
	{
		// The list is rebuilt from the dictionary values, so its order follows dictionary
		// enumeration.
		_configList = new List<AdvanceTrialLevelConfig>();
		_configList.AddRange(_configs.Values);
	}
}
#endregion
