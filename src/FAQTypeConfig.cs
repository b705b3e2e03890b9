/*
 * Holds one FAQ type row: a TypeID and a NameID, both ints behind get/set properties over
 * Unity-serialized fields.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FAQTypeConfig
{
	[SerializeField] private int _typeID;
	[SerializeField] private int _nameID;

	public int TypeID
	{
		get { return _typeID; }
		set { _typeID = value; }
	}

	public int NameID
	{
		get { return _nameID; }
		set { _nameID = value; }
	}
}
