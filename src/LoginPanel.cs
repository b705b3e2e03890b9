/*
 * Runs the login screen in one of three modes chosen once in Awake from PlatformUtil. Default
 * builds use account and password fields. Tencent builds show QQ and WeChat buttons and then
 * start-game controls. Other platforms use an SDK login with start-game and switch-account
 * buttons. Awake wires only the active mode's buttons, then subscribes to this panel's open events
 * and to LoginManager's state, server, result and check events, and OnDestroy removes those.
 * LoginManager drives the flow: state changes toggle buttons or move on through loginMainPanel,
 * result codes become alerts, and unscaled timers delay auto login and the wait panel.
 */
using UnityEngine;


[RequireComponent(typeof(OpenClosePanel))]
public class LoginPanel : MonoBehaviour {
	/// <summary>
	/// Seconds of unscaled time between this panel finishing opening and AutoPlatformLogin running,
	/// on non-Tencent platforms only.
	/// </summary>
	public const float DELAY_AUTO_LOGIN = 2.5f;

	public LoginMainPanel loginMainPanel;

	// normal login
	public GameObject normalLoginPanel;
	public UIInput userName;
	public UIInput passWord;
	public UIButton loginButton;
	public UIButton browseServerButton;
	public UIButton quickStartBtn;
	public UILabel currentServer;
	public UILabel gameVersionLabel;

	
	// platform login
	public GameObject platformLoginPanel;
	public UIButton startGameBtnPlatform;
	public UIButton switchAccountBtnPlatform;
	public UIButton browseServerBtnPlatform;
	public UILabel currentServerPlatform;
	/// <summary>
	/// Minimum seconds of Time.realtimeSinceStartup between accepted start-game clicks, measured
	/// from _lastClickTime and shared by both start handlers. With 4, clicks at 10.0, 12.5 and 14.0
	/// are accepted, ignored and accepted. Because _lastClickTime starts at 0, a click in the first
	/// 4 seconds after startup is ignored.
	/// </summary>
	public float restoreCanStartGame = 4f;

	// tencent login
	public GameObject tencentLoginPanel;
	public UIButton browseServerBtnTencent;
	public UIButton qqGameBtnTencent;
	public UIButton wechatGameBtnTencent;
	public UIButton startGameTencentBtn;
	public UILabel currentServerTencent;

	public OpenClosePanel platformLoginCheckPanel;

	public UILabel currentUserName;
	public UIButton logoutBtn;

	/// <summary>
	/// Filled by SetNickName after a Tencent platform login succeeds, and shown in currentUserName.
	/// </summary>
	string _nickName = string.Empty;
	
	OpenClosePanel _selfOpenClose;
	/// <summary>
	/// Pending auto-login delay. Any earlier one is cancelled before a new one is scheduled.
	/// </summary>
	TimerEvent _timerEvent;
	/// <summary>
	/// Pending delay before the wait panel opens. It is cancelled by every login-check event.
	/// </summary>
	TimerEvent _checkTimer;

	public float _lastClickTime;

	void Awake(){
		// If any of these widgets is missing, Awake returns before wiring or subscribing anything.
		// _selfOpenClose then stays null, which OnDestroy checks for. The platform and Tencent
		// widgets used below are not part of this check.
		if(loginButton == null ||
		   userName == null ||
		   passWord == null ||
		   browseServerButton == null ||
		   quickStartBtn == null ||
		   gameVersionLabel == null ||
		   startGameTencentBtn == null ||
		   currentUserName == null ||
		   logoutBtn == null
		){
			if(Global.DEBUG)
				Debug.LogError("UIWidget not bind!");
			return;
		}
		if(loginMainPanel == null){
			if(Global.DEBUG)
				Debug.LogError("Login panel not bind!");
			return;
		}

		if (PlatformUtil.platform != PlatformUtil.Platform.Default) {
			if( PlatformUtil.IsTencentPlatform()) {
				_nickName = string.Empty;
				// set tencent button callback
				EventDelegate.Add(qqGameBtnTencent.onClick, OnTencentQQLogin);
				EventDelegate.Add(wechatGameBtnTencent.onClick, OnTencentWeChatLogin);
				EventDelegate.Add(browseServerBtnTencent.onClick, BrowseServer);
				EventDelegate.Add(startGameTencentBtn.onClick, OnTencentPlatformGameStart);
				EventDelegate.Add(logoutBtn.onClick, OnUserLogout);

				platformLoginPanel.SetActive(false);
				normalLoginPanel.SetActive(false);
				
				tencentLoginPanel.SetActive(true);
				// Tencent mode starts with the start-game button, user name and logout hidden.
				// EnableTencentGameStart reveals them after platform login.
				startGameTencentBtn.gameObject.SetActive(false);
				currentUserName.gameObject.SetActive(false);
				logoutBtn.gameObject.SetActive(false);

				// When running under the QQ or WeChat host platform, login starts at once without
				// waiting for a button click.
				if( PlatformUtil.IsQQPlatform()) {
					OnTencentQQLogin();
				}
				if( PlatformUtil.IsWXPlatform()) {
					OnTencentWeChatLogin();
				}
			}else{
				// platform button
				EventDelegate.Add(startGameBtnPlatform.onClick, OnPlatformGameStart);
				EventDelegate.Add(browseServerBtnPlatform.onClick, BrowseServer);
				EventDelegate.Add(switchAccountBtnPlatform.onClick, SwitchAccount);
				
				platformLoginPanel.SetActive(true);
				normalLoginPanel.SetActive(false);
				tencentLoginPanel.SetActive(false);
			}
		}else{
			// normal login
			EventDelegate.Add(loginButton.onClick, OnNormalLogin);
			EventDelegate.Add(browseServerButton.onClick, BrowseServer);
			EventDelegate.Add(quickStartBtn.onClick, OnNormalGuestLogin);

			platformLoginPanel.SetActive(false);
			normalLoginPanel.SetActive(true);
			tencentLoginPanel.SetActive(false);
		}

		// RequireComponent guarantees the OpenClosePanel exists. Its IsOpened state gates
		// OnCurrentServerChange and UpdateBrowseServerEnable.
		_selfOpenClose = GetComponent<OpenClosePanel>();
		_selfOpenClose.OnOpenStartEvent += OnPanelOpen;
		_selfOpenClose.OnOpenFinishedEvent += OnPanelOpenFinish;


		// note: loginmanager event
		LoginManager login = Singleton<LoginManager>.Instance;
		login.OnLoginStateChangedEvent += OnLoginStateChanged;
		login.OnCurrentServerChangeEvent += OnCurrentServerChange;
		login.OnLoginResultEvent += OnLoginResult;
		login.OnPlatformLoginCheckEvent += OnPlatformLoginCheck;
	}
	
	void OnDestroy(){
		if(_selfOpenClose != null){
			_selfOpenClose.OnOpenStartEvent -= OnPanelOpen;
			_selfOpenClose.OnOpenFinishedEvent -= OnPanelOpenFinish;
		}

		LoginManager login = Singleton<LoginManager>.Instance;
		if(login != null){
			login.OnLoginStateChangedEvent -= OnLoginStateChanged;
			login.OnCurrentServerChangeEvent -= OnCurrentServerChange;
			login.OnLoginResultEvent -= OnLoginResult;
			login.OnPlatformLoginCheckEvent -= OnPlatformLoginCheck;
		}
	}

	// Use this for initialization
	void Start () {
		// Fills the account and password fields from LoginManager.LastAccountInfo.
		InitCachedAccount();
	}

	void OnPanelOpen(object param){
		UpdateCurrentServer();
		UpdateCurrentGameVersion();
		// Visibility is refreshed on every open as well as on each login-state change, so it
		// matches the current state when the panel reappears.
		UpdateBrowseServerEnable();
	}

	void OnPanelOpenFinish(){
		// Auto login waits until opening has finished, not just started.
		DelayAutoPlatformLogin();
	}

	void UpdateCurrentServer(){
		LoginManager login = Singleton<LoginManager>.Instance;
		if(currentServer != null && login.CurServer != null)
			currentServer.text = login.CurServer.name;

		// The platform and Tencent labels are updated together, and only when both are bound.
		if(currentServerPlatform != null && currentServerTencent != null && login.CurServer != null){
			currentServerPlatform.text = login.CurServer.name;
			currentServerTencent.text = login.CurServer.name;
		}
	}

	void UpdateCurrentGameVersion(){
		string clientVersion = Singleton<GameManager>.Instance.gameVersion;
		// Stays "F" when mono_load_dll_path is "fail". Otherwise it becomes "N" if no resource
		// info exists for Assembly-CSharp.dll, or else that entry's Version.
		string codeVersion = "F";
		if( Global.mono_load_dll_path != "fail" )
		{
			GameUpdate.IResource res = Singleton<GameUpdate.ResourceManagerImpl>.Instance.GetResourceFileInfo("Assembly-CSharp.dll");
			if(res == null)
			{
				codeVersion = "N";
			}
			else
			{
				codeVersion = res.Version;
			}
		}
		gameVersionLabel.text = string.Format("Ver:{0}\nCode:{1}",clientVersion, codeVersion);
	}

	void OnLoginStateChanged(LoginState loginState){
		// Both success states go to OnLoginSuccess, which decides between character creation and
		// nothing. PlatformLoginSuccess changes buttons only on Tencent. Every state, including
		// unlisted ones, still refreshes browse-server visibility.
		switch(loginState){
			case LoginState.LoginSuccessNoPlayer:
				OnLoginSuccess();
				break;
			case LoginState.LoginSuccess:
				OnLoginSuccess();
				break;
			case LoginState.PlatformLoginSuccess:
				if (PlatformUtil.IsTencentPlatform()) {
					EnableTencentGameStart ();
				}
				break;
			default:
				break;
		}

		UpdateBrowseServerEnable();
	}
	
	void OnCurrentServerChange(){
		// While closed, the label is not updated. OnPanelOpen refreshes it on the next open.
		if(_selfOpenClose.IsOpened)
			UpdateCurrentServer();
	}

	void InitCachedAccount(){
		LoginManager login = Singleton<LoginManager> .Instance;
		AccountServerInfo serverInfo = login.LastAccountInfo;
		userName.value = serverInfo.userId;
		passWord.value = serverInfo.password;
	}

	#region normal login callback

	void OnNormalLogin(){
		string account = userName.value;
		string password = passWord.value;
		// An empty account or password is ignored without any message.
		if (string.IsNullOrEmpty (account) || string.IsNullOrEmpty (password)) {
			return;
		}
		NormalLogin (account, password);
	}

	void OnNormalGuestLogin()
	{
	}
	#endregion

	#region tencent login callback

	void OnTencentQQLogin(){
		PlatformLogin ("QQ");
	}

	void OnTencentWeChatLogin(){
		PlatformLogin ("Wechat");
	}

	void OnSwitchAccount(){
	}
	#endregion

	#region platform login callback

	void OnPlatformGameStart(){
		LoginManager login = Singleton<LoginManager> .Instance;
		// The ban check runs before the throttle, so a rejected banned click does not move
		// _lastClickTime.
		if(!CheckForbiddenStartResult())
			return;
		float curTime = Time.realtimeSinceStartup;
		if(curTime - _lastClickTime < restoreCanStartGame)
			return;
		_lastClickTime = curTime;
		LoginState loginState = login.State;
		if(Global.LOG)
			Debug.Log("On Game Start click state: " + loginState);
		// Relies on the ordering of LoginState values: any state before PlatformLoginSuccess
		// retries the platform login, and any later state asks LoginManager to start the game.
		if(loginState < LoginState.PlatformLoginSuccess){
			PlatformLogin();
		}else{
			Singleton<LoginManager>.Instance.PlatformGameStart();
		}
	}

	void OnTencentPlatformGameStart(){
		if(!CheckForbiddenStartResult())
			return;
		float curTime = Time.realtimeSinceStartup;
		if(curTime - _lastClickTime < restoreCanStartGame)
			return;
		_lastClickTime = curTime;
		LoginManager login = Singleton<LoginManager> .Instance;
		LoginState loginState = login.State;
		if(Global.LOG)
			Debug.Log("On Game Start click state: " + loginState);
		// Only PlatformInitFinish (back to QQ/WeChat buttons) and states at or above
		// LoginSuccessNoPlayer act. States in between do nothing, yet still use up the throttle
		// window.
		if(loginState == LoginState.PlatformInitFinish){
			EnableTencentLogin();
		}else if(loginState >= LoginState.LoginSuccessNoPlayer){
			Singleton<LoginManager>.Instance.PlatformGameStart();
		}
	}


	void EnableTencentGameStart(){
		qqGameBtnTencent.gameObject.SetActive(false);
		wechatGameBtnTencent.gameObject.SetActive(false);
		startGameTencentBtn.gameObject.SetActive(true);
		currentUserName.gameObject.SetActive(true);
		logoutBtn.gameObject.SetActive(true);
	}
	// check forbidden start type : ip or account
	bool CheckForbiddenStartResult(){
		LoginManager login = Singleton<LoginManager>.Instance;
		if(login.LoginResult == LoginResult.BannedIp || 
		   login.LoginResult == LoginResult.BannedAccount){
			// Either ban is reported as BannedIp, so OnLoginResult shows the BannedIp text in both
			// cases.
			OnLoginResult(LoginResult.BannedIp);
			return false;
		}
		return true;
	}

	void SetNickName(){
		_nickName = PlatformUtil.GetNickName();
		currentUserName.text = _nickName;
	}
	#endregion

	/// <summary>
	/// GameServerLoginSuccess shows nothing. A failed platform login offers a retry through
	/// OnPlatformReLogin. A successful platform login shows a tip and, on Tencent, reads the
	/// nickname one second later. Every other result becomes an alert text.
	/// </summary>
	void OnLoginResult(LoginResult loginResult){
		if(loginResult == LoginResult.GameServerLoginSuccess)
			return;
		if(loginResult == LoginResult.PlatformLoginFailed){

			Singleton<AlertMgr>.Instance.OpenYesPanel(LanUtil.GetLanStr(132050), OnPlatformReLogin);

		}else if(loginResult == LoginResult.PlatformLoginSuccess){
			if (PlatformUtil.IsTencentPlatform ()) {
				Singleton<TimerEventMgr>.Instance.Add(1f, SetNickName, TimeType.Unscaled);
			}
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(132051));
		}else{
			// The starting text id is the same as for ServerNotOpen, so unlisted results show that
			// message.
			int lanCode = 5619;
			switch(loginResult){
				case LoginResult.ServerNotOpen:
					lanCode = 5619;
					break;
				case LoginResult.AccountOrPasswordInvalid:
					lanCode = 5620;
					break;
				case LoginResult.BannedIp:
					lanCode = 5603;
					break;
				case LoginResult.BannedAccount:
					lanCode = 5602;
					break;
				case LoginResult.NeedNewVersion:
					lanCode = 5604;
					break;
				case LoginResult.ExceedMaxPlayerCount:
					lanCode = 5621;
					break;
			}
			Singleton<AlertMgr>.Instance.OpenYesPanel(LanUtil.GetLanStr(lanCode));
		}
	}

	void NormalLogin(string account, string password){
		LoginManager login = Singleton<LoginManager>.Instance;
		if(login.LoginResult == LoginResult.BannedIp || 
		   login.LoginResult == LoginResult.BannedAccount){
			OnLoginResult(LoginResult.BannedIp);
			return;
		}
		login.NormalLogin(account, password);
	}

	void EnableTencentLogin(){
		qqGameBtnTencent.gameObject.SetActive(true);
		wechatGameBtnTencent.gameObject.SetActive(true);
		startGameTencentBtn.gameObject.SetActive(false);
		currentUserName.gameObject.SetActive(false);
		logoutBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Non-Tencent callers pass no argument, so an empty string is used. Tencent callers pass "QQ"
	/// or "Wechat".
	/// </summary>
	void PlatformLogin(string param="")
	{
		LoginManager login = Singleton<LoginManager> .Instance;
		login.PlatformLogin (param);
	}

	void DelayAutoPlatformLogin(){
		if(Global.LOG)
			Debug.LogWarning("delay auto login state:" + Singleton<LoginManager> .Instance.State);
		// Skipped after a logout with reason "SwitchAccount", as sent by LoginMainPanel.Logout, so
		// the player is not logged straight back in.
		if (Singleton<LoginManager> .Instance.LastLoginOutReson.Equals ("SwitchAccount")) {
			if(Global.DEBUG)
				Debug.LogFormat ("On delay auto login by reason {0}", Singleton<LoginManager> .Instance.LastLoginOutReson);
			return;
		}
		// Only for non-default, non-Tencent platforms that have not yet reached
		// LoginSuccessNoPlayer.
		if(Singleton<LoginManager> .Instance.State < LoginState.LoginSuccessNoPlayer
					&& PlatformUtil.platform != PlatformUtil.Platform.Default
					&& PlatformUtil.IsTencentPlatform() == false){
			if(_timerEvent != null){
				_timerEvent.Cancel();
				_timerEvent = null;
			}

			// The input mask stays open during the delay and is closed by AutoPlatformLogin right
			// after the login request.
			Singleton<UIManager>.Instance.OpenPanel (PanelType.InputMaskPanel, false);

			_timerEvent = Singleton<TimerEventMgr>.Instance.Add(DELAY_AUTO_LOGIN, AutoPlatformLogin, TimeType.Unscaled);
		}
	}
	
	void AutoPlatformLogin(){
		PlatformLogin();
		Singleton<UIManager>.Instance.ClosePanel (PanelType.InputMaskPanel, false);
	}

	/// <summary>
	/// The dialog answer is not read. Tencent returns to the QQ/WeChat buttons, and other platforms
	/// switch the user account.
	/// </summary>
	void OnPlatformReLogin(bool yesOrNo){
		if(Global.LOG)
			Debug.LogWarning("login failed re login");
		if(PlatformUtil.IsTencentPlatform()){
			EnableTencentLogin();
		}else{
			Singleton<LoginManager>.Instance.SwtichUserAccount();
		}
	}

	/// <summary>
	/// Each event cancels any pending delay. While logging in, the wait panel opens only after 1
	/// second, so a check that finishes within that second never shows it. When the check ends, the
	/// panel closes at once.
	/// </summary>
	void OnPlatformLoginCheck(bool isLogining){
		if(_checkTimer != null){
			_checkTimer.Cancel();
			_checkTimer = null;
		}
		if(isLogining){
			// 1秒后弹出等待登陆UI
			if(platformLoginCheckPanel.IsOpened == false){
				_checkTimer = Singleton<TimerEventMgr>.Instance.Add(1.0f, DelayOpenWaitPanel, TimeType.Unscaled);
			}
		}else{
			platformLoginCheckPanel.Close(false);
		}
	}

	void DelayOpenWaitPanel(){
		_checkTimer = null;
		platformLoginCheckPanel.Open(false);
	}

	#region do login callback

	/// <summary>
	/// Without a player, this panel closes and character creation opens. With a player, it only
	/// logs here.
	/// </summary>
	void OnLoginSuccess(){
		LoginManager loginController = Singleton<LoginManager> .Instance;
		if(!loginController.HasPlayer){
			_selfOpenClose.Close(false);
			loginMainPanel.OpenCreatePlayerPanel();
		}else{
			if(Global.LOG)
				Debug.LogWarning("Login Success");
		}
	}

	void BrowseServer(){
		LoginManager login = Singleton<LoginManager> .Instance;
		if(Global.LOG)
			Debug.LogWarning("browseServer click: state" + login.State);
		// On non-default platforms the server list can be browsed only after login. On every
		// platform an empty server list blocks it.
		if(PlatformUtil.platform != PlatformUtil.Platform.Default && login.State < LoginState.LoginSuccessNoPlayer){
			return;
		}


		if(Singleton<LoginManager> .Instance.ServerList.Count == 0){
			return;
		}
		_selfOpenClose.Close(false);
		loginMainPanel.OpenServerListPanel();
	}

	void SwitchAccount(){
		LoginState state = Singleton<LoginManager> .Instance.State;
		if(Global.LOG)
			Debug.Log("switch account click state :" + state);
		// Clicks are ignored while a platform login is in progress.
		if(state == LoginState.PlatformLogining)
			return;
		Singleton<LoginManager>.Instance.SwtichUserAccount();
	}

	void UpdateBrowseServerEnable(){
		if(_selfOpenClose.IsOpened && PlatformUtil.platform != PlatformUtil.Platform.Default){
			if(PlatformUtil.IsTencentPlatform()){
				// The button is shown once the state reaches LoginSuccessNoPlayer, matching the
				// guard in BrowseServer.
				browseServerBtnTencent.gameObject.SetActive(Singleton<LoginManager> .Instance.State >= LoginState.LoginSuccessNoPlayer);
			}else{
				browseServerBtnPlatform.gameObject.SetActive(Singleton<LoginManager> .Instance.State >= LoginState.LoginSuccessNoPlayer);
			}
		}
	}
	#endregion

	void OnUserLogout(){
		// Uses an empty reason, unlike LoginMainPanel.Logout, which passes "SwitchAccount".
		Singleton<LoginManager> .Instance.Logout (string.Empty);
	}
}
