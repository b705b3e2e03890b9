/*
 * One event row keyed by EventID in ExploreCopyEventConfigs. Every field is an int behind a plain
 * get/set property. No parsing, range check or arithmetic happens here, so the meaning and valid
 * range of the type and flag values are fixed by the code that reads them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ExploreCopyEventConfig
{
	/// <summary>
	/// Dictionary key; it must be unique across rows, or the container's rebuild throws.
	/// </summary>
	[SerializeField] private int _eventID;
	[SerializeField] private int _eventType;
	[SerializeField] private int _eventDes;
	[SerializeField] private int _buffOrDeBuff;
	[SerializeField] private int _keepLevelOrRolenum;
	/// <summary>
	/// Stored exactly as loaded; this class does no scaling on it.
	/// </summary>
	[SerializeField] private int _thousandTimesThan;
	[SerializeField] private int _effectType;
	[SerializeField] private int _eventEffectTextID;
	[SerializeField] private int _eventResultTextID;
	[SerializeField] private int _eventResultNoTextID;

	public int EventID
	{
		get { return _eventID; }
		set { _eventID = value; }
	}

	public int EventType
	{
		get { return _eventType; }
		set { _eventType = value; }
	}

	public int EventDes
	{
		get { return _eventDes; }
		set { _eventDes = value; }
	}

	public int BuffOrDeBuff
	{
		get { return _buffOrDeBuff; }
		set { _buffOrDeBuff = value; }
	}

	public int KeepLevelOrRolenum
	{
		get { return _keepLevelOrRolenum; }
		set { _keepLevelOrRolenum = value; }
	}

	public int ThousandTimesThan
	{
		get { return _thousandTimesThan; }
		set { _thousandTimesThan = value; }
	}

	public int EffectType
	{
		get { return _effectType; }
		set { _effectType = value; }
	}

	public int EventEffectTextID
	{
		get { return _eventEffectTextID; }
		set { _eventEffectTextID = value; }
	}

	public int EventResultTextID
	{
		get { return _eventResultTextID; }
		set { _eventResultTextID = value; }
	}

	public int EventResultNoTextID
	{
		get { return _eventResultNoTextID; }
		set { _eventResultNoTextID = value; }
	}
}
