/*
 * Shows a blocking panel while UnityNetWork reports that messages are locked, and reveals
 * msgNotice only after delayShowNotice seconds. A lock opens the panel, and its open-start hides
 * the notice and restarts the delay. An unlock cancels any pending delay and closes the panel.
 * _timer is the single pending delay these callbacks share.
 */
using UnityEngine;


public class LockMsgPanel : MonoBehaviour {
	public GameObject msgNotice;
	/// <summary>
	/// Counted in unscaled time, so a changed Time.timeScale does not stretch or freeze the delay.
	/// </summary>
	public float delayShowNotice;

	OpenClosePanel _openClose;
	TimerEvent _timer;

	void Awake(){
		// With msgNotice unbound, Awake returns before subscribing to anything, so the panel never
		// reacts to lock changes.
		if(msgNotice == null){
			if(Global.DEBUG)
				Debug.LogWarning("LockMsgPanel bind error");
			return;
		}
		_openClose = GetComponent<OpenClosePanel>();
		_openClose.OnOpenStartEvent += OnOpenStart;
		msgNotice.gameObject.SetActive(false);
		UnityNetWork net = Singleton<UnityNetWork>.Instance;
		net.OnLockMsgStatusChangeEvent += OnLockMsgStatusChange;
	}
	
	void OnDestroy(){
		UnityNetWork net = Singleton<UnityNetWork>.Instance;
		if(net != null)
			net.OnLockMsgStatusChangeEvent -= OnLockMsgStatusChange;
	}
	
	void OnOpenStart(object param){
		msgNotice.gameObject.SetActive(false);
		if(_timer != null){
			_timer.Cancel();
			_timer = null;
		}
		_timer = Singleton<TimerEventMgr>.Instance.Add(delayShowNotice, ShowNotice, TimeType.Unscaled);
	}
	
	void ShowNotice(){
		// Cleared first so a later unlock does not try to cancel a timer that has already fired.
		_timer = null;
		msgNotice.gameObject.SetActive(true);
	}
	
	void OnLockMsgStatusChange(LockMsgStatus status){
		if(status == LockMsgStatus.Lock){
			if(!_openClose.IsOpened)
				_openClose.Open();
		}else{
			if(_timer != null){
				_timer.Cancel();
				_timer = null;
			}
			if(_openClose.IsOpened)
				_openClose.Close();
		}
	}
}
