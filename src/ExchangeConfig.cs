/*
 * One exchange row of four ints behind get/set properties, keyed by Count in ExchangeConfigs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExchangeConfig
{
	/// <summary>
	/// Serves as the dictionary key, so each row needs a distinct Count.
	/// </summary>
	[SerializeField] private int _count;
	[SerializeField] private int _addEnergyNeedSoul;
	[SerializeField] private int _addMoneyRatio;
	[SerializeField] private int _addMoneyNeedSoul;

	public int Count
	{
		get { return _count; }
		set { _count = value; }
	}

	public int AddEnergyNeedSoul
	{
		get { return _addEnergyNeedSoul; }
		set { _addEnergyNeedSoul = value; }
	}

	public int AddMoneyRatio
	{
		get { return _addMoneyRatio; }
		set { _addMoneyRatio = value; }
	}

	public int AddMoneyNeedSoul
	{
		get { return _addMoneyNeedSoul; }
		set { _addMoneyNeedSoul = value; }
	}
}
