/*
 * Holds one growth-level row of plain ints and two RewardItem arrays, exposed as get/set
 * properties over private fields that Unity serializes. The two Parse methods turn raw text into
 * RewardItem arrays through ConfigLoader.ParseArrayOfStruct and overwrite whatever array was there
 * before.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExceedGrowthConfig
{
	/// <summary>
	/// ExceedGrowthConfigs keys rows by this value, so two rows with the same GrowthLevel collide
	/// there.
	/// </summary>
	[SerializeField] private int _growthLevel;
	[SerializeField] private int _growthLevelName;
	[SerializeField] private int _baseGrowthRate;
	[SerializeField] private int _equipmentGrowthRate;
	[SerializeField] private int _mp;
	[SerializeField] private RewardItem[] _baseExceedCost;
	[SerializeField] private RewardItem[] _extraExceedCost;

	public int GrowthLevel
	{
		get { return _growthLevel; }
		set { _growthLevel = value; }
	}

	public int GrowthLevelName
	{
		get { return _growthLevelName; }
		set { _growthLevelName = value; }
	}

	public int BaseGrowthRate
	{
		get { return _baseGrowthRate; }
		set { _baseGrowthRate = value; }
	}

	public int EquipmentGrowthRate
	{
		get { return _equipmentGrowthRate; }
		set { _equipmentGrowthRate = value; }
	}

	public int Mp
	{
		get { return _mp; }
		set { _mp = value; }
	}

	public RewardItem[] BaseExceedCost
	{
		get { return _baseExceedCost; }
		set { _baseExceedCost = value; }
	}

	public RewardItem[] ExtraExceedCost
	{
		get { return _extraExceedCost; }
		set { _extraExceedCost = value; }
	}

	public void ParseBaseExceedCost(string text)
	{
		// Replaces the array outright; nothing is merged with an earlier value, and the extra-cost
		// parser below behaves the same way.
		_baseExceedCost = ConfigLoader.ParseArrayOfStruct<RewardItem>(text);
	}

	public void ParseExtraExceedCost(string text)
	{
		_extraExceedCost = ConfigLoader.ParseArrayOfStruct<RewardItem>(text);
	}
}
