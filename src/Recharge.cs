/*
 * Holds a commodity id and a camp flag as plain settable properties.
 */
using UnityEngine;

public class Recharge {
	private int _commodityId;
	private bool _isCamp;
	public int CommodityId {
		get {
			return _commodityId;
		}
		set {
			_commodityId = value;
		}
	}
	public bool IsCamp {
		get {
			return _isCamp;
		}
		set {
			_isCamp = value;
		}
	}
}
