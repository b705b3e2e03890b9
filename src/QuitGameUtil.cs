/*
 * On Android, the Escape key triggers QuitGame once per press, and _isExit blocks repeats until
 * the key is released. QuitGame hands off to GameManager when PlatformUtil is enabled and quitting
 * is not forced. Otherwise it shows a yes/no dialog, and the game quits only when the answer is
 * yes.
 */
using UnityEngine;


public class QuitGameUtil : MonoBehaviour {
	bool _isExit = false;

	void Update(){
		if(Application.platform != RuntimePlatform.Android)
			return;
		if(_isExit == false && Input.GetKeyDown(KeyCode.Escape)){
			_isExit = true;
			QuitGame();
		}else if(Input.GetKeyUp(KeyCode.Escape)){
			_isExit = false;
		}
	}

	public static void QuitGame(bool isForceQuit = false){
		if(PlatformUtil.IsEnabled() && isForceQuit == false){
			Singleton<GameManager>.Instance.QuitGame();
		}else{
			if(Global.LOG)
				Debug.Log("confirm quit game");
			Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(4102), OnQuitGameConfirmed);
		}
	}

	static void OnQuitGameConfirmed(bool yesOrNo){
		if(yesOrNo){
			Singleton<GameManager>.Instance.OnQuitGame();
		}
	}

}
