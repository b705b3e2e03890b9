/*
 * Holds the trial mode settings as serialized fields: config id, activation level, ticket prices,
 * default ticket count, purchase count and locked image. Only the ticket price list is parsed from
 * text; every other member is a plain accessor.
 */
using UnityEngine;
using System;

#region AdvanceTrialSetting
[System.Serializable]
public class AdvanceTrialSetting
{
	[SerializeField]
	private int		_configId;
	[SerializeField]
	private int		_activeLevel;
	[SerializeField]
	private int[]	_ticketPrice;
	[SerializeField]
	private int		_defaultTicket;
	[SerializeField]
	private int		_buyTimes;
	[SerializeField]
	private int		_lockedImage;
	
	public void ParseTicketPrice(string text)
	{
		// Splits the text on ';' into the integer price array, replacing any previous prices.
		_ticketPrice = ConfigLoader.Split(text, ';');
	}

//	properties
	public int ConfigId {
		get {
			return this._configId;
		}
		set {
			_configId = value;
		}
	}

	public int ActiveLevel {
		get {
			return this._activeLevel;
		}
		set {
			_activeLevel = value;
		}
	}

	public int[] TicketPrice {
		get {
			return this._ticketPrice;
		}
		set {
			_ticketPrice = value;
		}
	}

	public int DefaultTicket {
		get {
			return this._defaultTicket;
		}
		set {
			_defaultTicket = value;
		}
	}

	public int BuyTimes {
		get {
			return this._buyTimes;
		}
		set {
			_buyTimes = value;
		}
	}

	public int LockedImage {
		get {
			return this._lockedImage;
		}
		set {
			_lockedImage = value;
		}
	}
}
#endregion
