/*
 * Holds one settings row, keyed by ID in ExceedGrowthSettings, with a per-stage array of base
 * growth values. ParseBaseGrowthRatio fills that array from ';'-separated text through
 * ConfigLoader.Split, and GetBaseGrowth reads it by stage.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExceedGrowthSetting
{
	[SerializeField] private int _iD;
	[SerializeField] private int _needPlayerLevel;
	/// <summary>
	/// Indexed by stage in GetBaseGrowth; the last entry also covers every stage past the end.
	/// </summary>
	[SerializeField] private int[] _baseGrowthRatio;
	[SerializeField] private int _equipmentGrowthRatio;
	[SerializeField] private int _baseExceedLimit;
	[SerializeField] private int _equipmentExceedLimit;
	[SerializeField] private int _maxGrowthLevel;

	public int ID
	{
		get { return _iD; }
		set { _iD = value; }
	}

	public int NeedPlayerLevel
	{
		get { return _needPlayerLevel; }
		set { _needPlayerLevel = value; }
	}

	public int[] BaseGrowthRatio
	{
		get { return _baseGrowthRatio; }
		set { _baseGrowthRatio = value; }
	}

	public int EquipmentGrowthRatio
	{
		get { return _equipmentGrowthRatio; }
		set { _equipmentGrowthRatio = value; }
	}

	public int BaseExceedLimit
	{
		get { return _baseExceedLimit; }
		set { _baseExceedLimit = value; }
	}

	public int EquipmentExceedLimit
	{
		get { return _equipmentExceedLimit; }
		set { _equipmentExceedLimit = value; }
	}

	public int MaxGrowthLevel
	{
		get { return _maxGrowthLevel; }
		set { _maxGrowthLevel = value; }
	}

	public void ParseBaseGrowthRatio(string text)
	{
		// Replaces the whole array with the split result.
		_baseGrowthRatio = ConfigLoader.Split(text, ';');
	}


    public int GetBaseGrowth(int stage)
    {
        // Stages past the end clamp to the last element. With [10, 20, 30], stage 1 gives 20, and
        // stage 5 is clamped to index 2 and gives 30. A negative stage is not clamped, and an
        // empty array makes the index -1; either case throws IndexOutOfRangeException.
        int index = stage;
        if (index > _baseGrowthRatio.Length - 1)
        {
            index = _baseGrowthRatio.Length - 1;
        }
        return _baseGrowthRatio[index];
    }
}
