/*
 * One exchange settings row of seven ints with get/set properties over Unity-serialized private
 * fields, keyed by ConfigID in ExchangeSettings. Nothing here validates or derives values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExchangeSetting
{
	/// <summary>
	/// Dictionary key in ExchangeSettings; must be unique per row.
	/// </summary>
	[SerializeField] private int _configID;
	[SerializeField] private int _addEnergy;
	[SerializeField] private int _addEnergyTimes;
	[SerializeField] private int _moneyBase;
	[SerializeField] private int _playerLevelRatio;
	[SerializeField] private int _addMoneyTimes;
	[SerializeField] private int _exchangeNeedLevel;

	public int ConfigID
	{
		get { return _configID; }
		set { _configID = value; }
	}

	public int AddEnergy
	{
		get { return _addEnergy; }
		set { _addEnergy = value; }
	}

	public int AddEnergyTimes
	{
		get { return _addEnergyTimes; }
		set { _addEnergyTimes = value; }
	}

	public int MoneyBase
	{
		get { return _moneyBase; }
		set { _moneyBase = value; }
	}

	public int PlayerLevelRatio
	{
		get { return _playerLevelRatio; }
		set { _playerLevelRatio = value; }
	}

	public int AddMoneyTimes
	{
		get { return _addMoneyTimes; }
		set { _addMoneyTimes = value; }
	}

	public int ExchangeNeedLevel
	{
		get { return _exchangeNeedLevel; }
		set { _exchangeNeedLevel = value; }
	}
}
