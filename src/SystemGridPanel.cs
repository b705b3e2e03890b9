/*
 * Keeps a grid of SystemButtons laid out. It uses systemGrid when set and otherwise
 * systemGridSpec, with alphabetic sorting. It repositions when the attached OpenClosePanel starts
 * opening, and when any button's lock state changes while the panel is open.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// use for refreshing system grid, when lock state changes
/// </summary>
public class SystemGridPanel : MonoBehaviour {
	public UIGrid systemGrid;
	public UIGridSpec systemGridSpec;

	private OpenClosePanel _openClosePanel;
	private List<SystemButton> _systemButtonList = new List<SystemButton>();

	void Awake() {
		// Setup stops only when both grids are missing. With either one set, the code continues.
		if(systemGrid == null && systemGridSpec == null) {
			if(Global.DEBUG) {
				Debug.LogError("SystemGridRefreshController component not bind!");
			}
			return;
		}

		_openClosePanel = GetComponent<OpenClosePanel>();
		if(_openClosePanel == null && Global.DEBUG) {
			Debug.LogWarning("OpenClosePanel not bind properly!");
		}

		if(_openClosePanel != null) {
			_openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
		}


		if(systemGrid != null) {
			// Buttons are collected once here, so buttons added under the grid later get no
			// lock-state handler.
			systemGrid.GetComponentsInChildren(_systemButtonList);
			systemGrid.sorting = UIGrid.Sorting.Alphabetic;
		} else {
			systemGridSpec.GetComponentsInChildren(_systemButtonList);
			systemGridSpec.sorting = UIGridSpec.Sorting.Alphabetic;
		}

		for(int i = 0; i < _systemButtonList.Count; i++) {
			_systemButtonList[i].OnSystemLockStateChangeEvent += OnSystemLockStateChange;
		}
	}

	void OnDestroy() {
		if(_openClosePanel != null) {
			_openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
		}
	}

	#region event
	void OnPanelStartOpen(object param) {
		RepositionGrid();
	}

	void OnSystemLockStateChange() {
		// With no OpenClosePanel, every lock change repositions the grid. With one, changes while
		// closed wait for the next open.
		if(_openClosePanel != null && !_openClosePanel.IsOpened) {
			return;
		}
		RepositionGrid();
	}
	#endregion

	private void RepositionGrid() {
		if(systemGrid != null) {
			systemGrid.Reposition();
		} else {
			systemGridSpec.Reposition();
		}
	}
}
