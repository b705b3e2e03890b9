/*
 * Displays LoginManager.Announcement in a text list. The panel opens when a level starts with
 * non-empty announcement text, or whenever LoginManager raises its announcement event. It closes
 * as soon as a level begins loading. Each open clears the list, adds the text back line by line,
 * and shows the scrollbar only when the text does not fit.
 */
using UnityEngine;


[RequireComponent(typeof(OpenClosePanel))]
public class LoginAnnouncementPanel : MonoBehaviour {
	public UITextList announcementText;

	OpenClosePanel _openClosePanel;

	void Awake(){
		if(announcementText == null){
			if(Global.DEBUG)
				Debug.LogWarning("LoginAnnouncementPanel bind error");
			return;
		}
		_openClosePanel = GetComponent<OpenClosePanel>();
		_openClosePanel.OnOpenStartEvent += OnOpenStart;

		LevelManager level = Singleton<LevelManager>.Instance;
		level.LevelStartEvent += OnLevelStart;
		level.LevelStartLoadingEvent += OnLevelStartLoading;

		LoginManager login = Singleton<LoginManager>.Instance;
		login.OnLoginAnnouncementEvent += OnLoginAnnouncement;
	}
	
	void OnDestroy(){
		LoginManager login = Singleton<LoginManager>.Instance;
		if(login != null)
			login.OnLoginAnnouncementEvent -= OnLoginAnnouncement;

		LevelManager level = Singleton<LevelManager>.Instance;
		if(level != null){
			level.LevelStartEvent -= OnLevelStart;
			level.LevelStartLoadingEvent -= OnLevelStartLoading;
		}
	}

	void OnLevelStart(){
		// The level-start path opens only when there is text. The announcement event opens the
		// panel without this check.
		string text = Singleton<LoginManager>.Instance.Announcement;
		if(!string.IsNullOrEmpty(text))
			_openClosePanel.Open();
	}

	void OnLoginAnnouncement(){
		_openClosePanel.Open();
	}

	void OnLevelStartLoading(string level){
		_openClosePanel.Close();
	}

	void OnOpenStart(object param){
		announcementText.Clear();
		
		// Each '\n' starts a new list entry, so "a\nb" becomes two entries, "a" and "b".
		string[] strs = Singleton<LoginManager>.Instance.Announcement.Split('\n');
		for(int i=0;i<strs.Length;i++)
			announcementText.Add(strs[i]);
		ShowHideScrollBar ();
	}

	void ShowHideScrollBar(){
		UIScrollBar scrollBar = announcementText.scrollBar as UIScrollBar;
		// A bar size of exactly 1.0 means the visible area covers all the content, so there is
		// nothing to scroll and the bar is hidden.
		if (scrollBar.barSize == 1.0f) {
			scrollBar.gameObject.SetActive(false);
		}else{
			scrollBar.gameObject.SetActive(true);
		}
	}
}
