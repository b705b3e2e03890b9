/*
 * Coordinates the three login-scene panels and their shared background. On level start it opens
 * the login panel and closes the other two, passing true. When a level begins loading it closes
 * all three, passing false. Other panels call the Open methods to switch screens. The background
 * is shown for login and server list, and hidden for character creation.
 */
using UnityEngine;


public class LoginMainPanel : MonoBehaviour {
	public GameObject loginBackGround;
	public OpenClosePanel loginPanel;
	public OpenClosePanel serverPanel;
	public OpenClosePanel createCharacterPanel;

	void Awake(){
		LoginManager login = Singleton<LoginManager>.Instance;
		login.OnLoginStateChangedEvent += OnLoginStateChanged;

		LevelManager level = Singleton<LevelManager>.Instance;
		level.LevelStartEvent += OnLevelStart;
		level.LevelStartLoadingEvent += OnLevelStartLoading;
	}

	void OnDestroy(){
		LoginManager login = Singleton<LoginManager>.Instance;
		if(login != null){
			login.OnLoginStateChangedEvent -= OnLoginStateChanged;
		}

		LevelManager level = Singleton<LevelManager>.Instance;
		if(level != null){
			level.LevelStartEvent -= OnLevelStart;
			level.LevelStartLoadingEvent -= OnLevelStartLoading;
		}
	}

	public void OnLogout(){
		Logout();
	}

	/// <summary>
	/// Passes "SwitchAccount" as the reason. LoginPanel.DelayAutoPlatformLogin checks
	/// LastLoginOutReson for this exact string and then skips its automatic platform login.
	/// </summary>
	public static void Logout(){
		LoginManager login = Singleton<LoginManager>.Instance;
		login.Logout("SwitchAccount");
	}

	void OnLevelStart(){
		loginPanel.Open(true);
		serverPanel.Close(true);
		createCharacterPanel.Close(true);
	}

	void OnLevelStartLoading(string level){
		loginPanel.Close(false);
		serverPanel.Close(false);
		createCharacterPanel.Close(false);
	}

	void OnLoginStateChanged(LoginState state){
	}

	public void OpenLoginPanel(){
		loginBackGround.SetActive(true);
		loginPanel.Open();
	}

	public void OpenServerListPanel(){
		loginBackGround.SetActive(true);
		serverPanel.Open();
	}

	public void OpenCreatePlayerPanel(){
		loginBackGround.SetActive(false);
		createCharacterPanel.Open();
	}
}
