/*
 * Runs the character-creation screen. Start wires the return, create and random-name buttons and
 * subscribes to LoginManager's create-player result; OnDestroy removes that subscription.
 * CreatePlayer checks the typed name locally and only then hands it to LoginManager, and the
 * answer comes back later through OnFinishCreatePlayer, which shows a tip for three failure
 * results. Returning closes this panel and asks loginPanelManager to reopen the login panel.
 */
using UnityEngine;


[RequireComponent(typeof(OpenClosePanel))]
public class CreateCharacterPanel : MonoBehaviour {
	public UIButton createCharacterButton;
	public UIButton returnButton;
	public UIButton randomNameButton;
	public UIInput nameInput;
	public UIButton back;
	/// <summary>
	/// Must be assigned in the inspector, because ReturnToLoginPanel calls it directly to reopen
	/// the login panel.
	/// </summary>
	public LoginMainPanel loginPanelManager;

	private OpenClosePanel _selfOpenClosePanel;
	
	void Start(){
		_selfOpenClosePanel = GetComponent<OpenClosePanel> ();

		EventDelegate.Add(returnButton.onClick, ReturnToLoginPanel);
		EventDelegate.Add(createCharacterButton.onClick, CreatePlayer);
		EventDelegate.Add(randomNameButton.onClick, GenerateRandomName);

		LoginManager login = Singleton<LoginManager>.Instance;
		// Removed again in OnDestroy, so the manager stops calling into this panel once it is
		// destroyed.
		login.OnFinishCreatePlayerEvent += OnFinishCreatePlayer;

		HttpLogMgr.SendLog(1, "创建角色面板打开完成!");
	}

	void OnDestroy(){
		LoginManager login = Singleton<LoginManager>.Instance;
		// When no LoginManager instance is available, unsubscribing is skipped.
		if(login != null){
			login.OnFinishCreatePlayerEvent -= OnFinishCreatePlayer;
		}
	}

	public void ReturnToLoginPanel(){
		LoginManager loginManager = Singleton<LoginManager>.Instance;
		loginManager.ForceConnect ();
		// This panel is closed before the login panel is opened, so the two screens are not shown
		// together.
		_selfOpenClosePanel.Close ();
		loginPanelManager.OpenLoginPanel ();
	}

	public void CreatePlayer(){
		string name = nameInput.value;
		// The length check runs first, so an overlong name gets its own tip and returns before the
		// empty check. Neither check trims, so a name of only spaces is still sent to
		// LoginManager.
		if (nameInput.IsValueTooLong (nameInput.value)) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(19));
			return;
		}
		if (string.IsNullOrEmpty (name)) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(20));
			return;
		}
		LoginManager loginController = Singleton<LoginManager>.Instance;
		loginController.CreatePlayer (name);
	}

	/// <summary>
	/// Only ExistName, IllegalCharacter and UnknowError show a tip here. Every other result,
	/// including success, is ignored by this panel.
	/// </summary>
	void OnFinishCreatePlayer(CreatePlayerResult result){
		if(Global.LOG)
			Debug.Log("处理创建角色结果");
		if (result == CreatePlayerResult.ExistName) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(5611));
		} else if (result == CreatePlayerResult.IllegalCharacter) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(5624));
		} else if (result == CreatePlayerResult.UnknowError) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(5614));
		}
	}

	/// <summary>
	/// If the random-name config is not loaded, the input is left unchanged. Otherwise the
	/// generated name replaces whatever the player typed.
	/// </summary>
	void GenerateRandomName(){
		RandomNamesConfig conf = Singleton<ConfigManager>.Instance.RandomNames;
		if(conf == null){
			if(Global.DEBUG)
				Debug.LogWarning("RandomNames not loaded!");
			return;
		}
		string name = conf.GetRandomName();
		nameInput.value = name;
	}
}
