/*
 * Holds one achievement's configuration: integer fields for id, text, icon, difficulty,
 * prerequisite and group, plus a condition, a reward and a target system that are parsed from raw
 * config text. The Parse methods fill the three nested values through ConfigLoader, and every
 * property only reads or writes its backing field. AchievementCondition supplies the goal number
 * that progress is measured against.
 */
using UnityEngine;
using System;
using Ionic.Zlib;

//成就
#region AchievementCondition
[Serializable]
public class AchievementCondition
{
	public int type;
	public int count;
	public int compareType;
	
	public int GetTargetCount()
	{
		// compareType 0 or -1 makes the target 1 whatever count holds; any other compareType
		// returns count, so compareType 2 with count 50 gives a target of 50.
		return compareType == 0 || compareType == -1 ? 1 : count;
	}
}
#endregion

#region AchievementConfig
[System.Serializable]
public class AchievementConfig
{
	[SerializeField]
	private int _id;
	[SerializeField]
	private int _name;
	[SerializeField]
	private int _desc;
	[SerializeField]
	private int _icon;
	[SerializeField]
	private int _difficulty;
	[SerializeField]
	private AchievementCondition _condition;
	[SerializeField]
	private RewardItem _rewardItem;
	[SerializeField]
	private int _needAchievement;
	[SerializeField]
	private TargetSystem _targetSystem;
	[SerializeField]
	private int _group;
	
	//functions
	public void ParseCondition(string text)
	{
		// Replaces any existing condition with a new object built from the text; this must run
		// before Condition is read, or Condition holds only what serialization left there.
		_condition = ConfigLoader.Parse<AchievementCondition>(text);
	}

	public void ParseRewardItem(string text)
	{
		// Reward and target system are filled through ParseStruct, while the condition above uses
		// Parse.
		_rewardItem = ConfigLoader.ParseStruct<RewardItem>(text);
	}

	public void ParseTargetSystem(string text)
	{
		_targetSystem = ConfigLoader.ParseStruct<TargetSystem>(text);
	}
	
	//properties
	public int Id {
		get {
			return this._id;
		}
		set {
			_id = value;
		}
	}

	public int Name {
		get {
			return this._name;
		}
		set {
			_name = value;
		}
	}

	public int Desc {
		get {
			return this._desc;
		}
		set {
			_desc = value;
		}
	}

	public int Icon {
		get {
			return this._icon;
		}
		set {
			_icon = value;
		}
	}

	public int Difficulty {
		get {
			return this._difficulty;
		}
		set {
			_difficulty = value;
		}
	}

	public AchievementCondition Condition {
		get {
			return this._condition;
		}
		set {
			_condition = value;
		}
	}

	public RewardItem RewardItem {
		get {
			return this._rewardItem;
		}
		set {
			_rewardItem = value;
		}
	}

	public int NeedAchievement {
		get {
			return this._needAchievement;
		}
		set {
			_needAchievement = value;
		}
	}

	public TargetSystem TargetSystem {
		get {
			return this._targetSystem;
		}
		set {
			_targetSystem = value;
		}
	}

	public int Group {
		get {
			return _group;
		}
		set {
			_group = value;
		}
	}
}
#endregion
