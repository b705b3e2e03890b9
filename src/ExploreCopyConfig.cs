/*
 * Carries one row keyed by CopyID in ExploreCopyConfigs, with no logic beyond get/set properties
 * over private Unity-serialized fields. Several fields stay as raw strings: the events list, both
 * fork conditions, the pass reward and the enemy buffs. Nothing in this class parses them. Others
 * arrive already structured as SkipUpInfo[], DropItemInfo and int[].
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExploreCopyConfig
{
	/// <summary>
	/// Key for ExploreCopyConfigs; a duplicate CopyID makes that container's rebuild throw.
	/// </summary>
	[SerializeField] private int _copyID;
	[SerializeField] private int _copyName;
	/// <summary>
	/// A string, whereas the name field above it is an int.
	/// </summary>
	[SerializeField] private string _copyLetter;
	[SerializeField] private int _iconType;
	[SerializeField] private int _copyType;
	[SerializeField] private int _healthCost;
	/// <summary>
	/// Raw text; any splitting into separate events happens outside this class.
	/// </summary>
	[SerializeField] private string _eventsList;
	/// <summary>
	/// Stored as an int rather than a bool, so callers decide which values count as set.
	/// </summary>
	[SerializeField] private int _isSkip;
	/// <summary>
	/// Already structured as SkipUpInfo entries, unlike the string fields around it.
	/// </summary>
	[SerializeField] private SkipUpInfo[] _skipCondition;
	/// <summary>
	/// Fork one and fork two share one shape: a raw condition string, a TextID int and an Access
	/// int. NormalAccess and OtherAccessTextID follow with no condition string.
	/// </summary>
	[SerializeField] private string _forkConditionOne;
	[SerializeField] private int _forkConditionOneTextID;
	[SerializeField] private int _accessOne;
	[SerializeField] private string _forkConditionTwo;
	[SerializeField] private int _forkConditionTwoTextID;
	[SerializeField] private int _accessTwo;
	[SerializeField] private int _normalAccess;
	[SerializeField] private int _otherAccessTextID;
	/// <summary>
	/// Raw string, while the drop preview below is a single structured DropItemInfo.
	/// </summary>
	[SerializeField] private string _passReward;
	[SerializeField] private DropItemInfo _probDropPreview;
	/// <summary>
	/// Held as an int array; this class does not check its length or contents.
	/// </summary>
	[SerializeField] private int[] _monsterID;
	[SerializeField] private int _enemyFightPower;
	[SerializeField] private int _enemyTeamName;
	[SerializeField] private int _enemyInfo;
	/// <summary>
	/// Another raw string left unparsed here; the int beside it is kept separately.
	/// </summary>
	[SerializeField] private string _enemiesCopyBuff;
	[SerializeField] private int _enemyCopyBuffInfo;

	public int CopyID
	{
		get { return _copyID; }
		set { _copyID = value; }
	}

	public int CopyName
	{
		get { return _copyName; }
		set { _copyName = value; }
	}

	public string CopyLetter
	{
		get { return _copyLetter; }
		set { _copyLetter = value; }
	}

	public int IconType
	{
		get { return _iconType; }
		set { _iconType = value; }
	}

	public int CopyType
	{
		get { return _copyType; }
		set { _copyType = value; }
	}

	public int HealthCost
	{
		get { return _healthCost; }
		set { _healthCost = value; }
	}

	public string EventsList
	{
		get { return _eventsList; }
		set { _eventsList = value; }
	}

	public int IsSkip
	{
		get { return _isSkip; }
		set { _isSkip = value; }
	}

	public SkipUpInfo[] SkipCondition
	{
		get { return _skipCondition; }
		set { _skipCondition = value; }
	}

	public string ForkConditionOne
	{
		get { return _forkConditionOne; }
		set { _forkConditionOne = value; }
	}

	public int ForkConditionOneTextID
	{
		get { return _forkConditionOneTextID; }
		set { _forkConditionOneTextID = value; }
	}

	public int AccessOne
	{
		get { return _accessOne; }
		set { _accessOne = value; }
	}

	public string ForkConditionTwo
	{
		get { return _forkConditionTwo; }
		set { _forkConditionTwo = value; }
	}

	public int ForkConditionTwoTextID
	{
		get { return _forkConditionTwoTextID; }
		set { _forkConditionTwoTextID = value; }
	}

	public int AccessTwo
	{
		get { return _accessTwo; }
		set { _accessTwo = value; }
	}

	public int NormalAccess
	{
		get { return _normalAccess; }
		set { _normalAccess = value; }
	}

	public int OtherAccessTextID
	{
		get { return _otherAccessTextID; }
		set { _otherAccessTextID = value; }
	}

	public string PassReward
	{
		get { return _passReward; }
		set { _passReward = value; }
	}

	public DropItemInfo ProbDropPreview
	{
		get { return _probDropPreview; }
		set { _probDropPreview = value; }
	}

	public int[] MonsterID
	{
		get { return _monsterID; }
		set { _monsterID = value; }
	}

	public int EnemyFightPower
	{
		get { return _enemyFightPower; }
		set { _enemyFightPower = value; }
	}

	public int EnemyTeamName
	{
		get { return _enemyTeamName; }
		set { _enemyTeamName = value; }
	}

	public int EnemyInfo
	{
		get { return _enemyInfo; }
		set { _enemyInfo = value; }
	}

	public string EnemiesCopyBuff
	{
		get { return _enemiesCopyBuff; }
		set { _enemiesCopyBuff = value; }
	}

	public int EnemyCopyBuffInfo
	{
		get { return _enemyCopyBuffInfo; }
		set { _enemyCopyBuffInfo = value; }
	}
}
