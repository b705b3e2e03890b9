/*
 * Shows a panel describing another player: name, level, VIP, fight power, a list of character
 * items, and chat, blacklist and add-friend buttons. Opening the attached OpenClosePanel passes a
 * PlayerInfo, and UpdatePanel uses its system type to choose where the player's PlayerSyncInfo
 * comes from. It then fills the labels, reuses or clones character items, and sets the
 * relationship buttons. The buttons call FriendMgr and AlertMgr, and FriendMgr relationship events
 * refresh the button state only while the panel is open. Handlers are added in Awake and removed
 * in OnDestroy, which checks whether GameManager still exists.
 */
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class OtherPlayerInfo : MonoBehaviour {
	/// <summary>
	/// Payload for the panel's open event: which system the view came from and which player to
	/// show.
	/// </summary>
	public struct PlayerInfo {
		public SystemType systemType;
		public long playerId;

		public PlayerInfo(SystemType systemType, long playerId) {
			this.systemType = systemType;
			this.playerId = playerId;
		}
	}

	public UILabel labName;
	public UILabel labFightCapacity;
	public UILabel labLevel;
	public UILabel labVip;

	public UIGrid characters;

	public UIScrollView scrollView;

	public UIGrid interactiveGrid;
	public UIButton chatBtn;
	public UIButton addBlackBtn;
	public UIButton addFriendBtn;
	public GameObject blackObj;

	/// <summary>
	/// Character item views under the characters grid, grown by cloning and never shrunk.
	/// </summary>
	private List<CharacterItemInfo> _characterList = new List<CharacterItemInfo>();
	/// <summary>
	/// Template for new items; it is the first child found in Awake, so the grid must start with at
	/// least one CharacterItemInfo.
	/// </summary>
	private CharacterItemInfo _characterItem;
	private OpenClosePanel _openClosePanel;

	private PlayerInfo _playerInfo;
	/// <summary>
	/// Data currently shown. It is either the panel's own gang copy or an object held by a manager,
	/// depending on the system type.
	/// </summary>
	private PlayerSyncInfo _playerSyncInfo;
	/// <summary>
	/// Owned by this panel and reused for every gang view, so later gang views overwrite its
	/// fields.
	/// </summary>
	private PlayerSyncInfo _gangPlayerSyncInfo;
	/// <summary>
	/// Cached in UpdatePlayerInfo for the chat and blacklist prompts.
	/// </summary>
	private string _playerName;

	void Awake() {
		if(labName == null || labFightCapacity == null || labLevel == null
			|| labVip == null || characters == null || scrollView == null) {
			if(Global.DEBUG) {
				Debug.LogError("OtherPlayerInfo component not bind!");
			}
		}

		// Collects the item views already placed in the scene, so they are used before any clones
		// are made.
		characters.GetComponentsInChildren(_characterList);

		_characterItem = _characterList[0];

		_openClosePanel = GetComponent<OpenClosePanel>();
		if(chatBtn != null) {
			EventDelegate.Add(chatBtn.onClick, OnChatClick);
		}

		if(addBlackBtn != null) {
			EventDelegate.Add(addBlackBtn.onClick, OnBlackClick);
		}

		if(addFriendBtn != null) {
			EventDelegate.Add(addFriendBtn.onClick, OnAddFriendClick);
		}

		_openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

		FriendMgr friendMgr = Singleton<GameManager>.Instance.FriendMgr;
		friendMgr.OnRelationshipListRefreshEvent += OnRelationshipListRefresh;
		friendMgr.OnAddRelationshipEvent += OnAddRelationship;
		friendMgr.OnRemoveRelationshipEvent += OnRemoveRelationship;
	}

	void OnDestroy() {
		if(_openClosePanel != null) {
			_openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
		}

		GameManager gameManager = Singleton<GameManager>.Instance;
		if(gameManager != null) {
			FriendMgr friendMgr = gameManager.FriendMgr;
			friendMgr.OnRelationshipListRefreshEvent -= OnRelationshipListRefresh;
			friendMgr.OnAddRelationshipEvent -= OnAddRelationship;
			friendMgr.OnRemoveRelationshipEvent -= OnRemoveRelationship;
		}
	}

	#region event
	/// <summary>
	/// The open parameter must be a boxed PlayerInfo. Any other type makes the cast throw
	/// InvalidCastException, and null throws NullReferenceException.
	/// </summary>
	void OnPanelOpenStart(object param) {
		UpdatePanel((PlayerInfo)param);
		// Runs after the content is rebuilt, so the scroll view starts at the top of the new list.
		scrollView.ResetPosition();
	}
	#endregion

	#region update UI
	void UpdatePanel(PlayerInfo info) {
		_playerInfo = info;
		long playerId = info.playerId;

		SystemType sysType = info.systemType;
		GameManager gameManager = Singleton<GameManager>.Instance;

		// Gang applicants have no ready PlayerSyncInfo, so one is built from the applicant detail.
		// Friend, ranking and world-boss views read objects held by their managers. Every other
		// system type, including Character from a head plate, reads from MainSceneMgr.
		if(sysType == SystemType.Gang) {
			if(_gangPlayerSyncInfo == null) {
				_gangPlayerSyncInfo = new PlayerSyncInfo();
			}
			_playerSyncInfo = _gangPlayerSyncInfo;

			ApplyerDetail gangInfo = Singleton<GameManager>.Instance.GangMgr.GangApplyerMgr.GetApplyerDetail(playerId);
			GangApplyerInfo gangApplyerInfo = gangInfo.detailInfo.ApplyerInfo;

			_playerSyncInfo.PlayerName = gangApplyerInfo.Name;
			_playerSyncInfo.VipLevel = gangApplyerInfo.VipLevel;
			_playerSyncInfo.PlayerLevel = gangApplyerInfo.Level;
			_playerSyncInfo.Fighting = gangApplyerInfo.FightPower;
			_playerSyncInfo.OfflineTime = gangApplyerInfo.OfflineTime;

			_playerSyncInfo.SetCharacterSyncInfo(gangInfo.detailInfo.GetCharacters());
		} else if(sysType == SystemType.FriendRelationship) {
			_playerSyncInfo = gameManager.FriendMgr.CurViewPlayerInfo;
		} else if(sysType == SystemType.Ranking) {
			_playerSyncInfo = gameManager.CharacterRankMgr.GetPlayerInfo(playerId);
		} else if(sysType == SystemType.WorldBoss) {
			_playerSyncInfo = Singleton<GameManager>.Instance.WorlBossMgr.GetOtherPlayerInfoById(playerId);
		} else {
			_playerSyncInfo = gameManager.MainSceneMgr.GetOtherPlayerInfoById(playerId);
		}
		UpdatePlayerInfo();
		// Only this call passes a system type. The relationship callbacks use the default None, so
		// the WorldBoss rule there applies only when the panel opens.
		UpdateFriendRelationshipBtnState(sysType);
	}

	void UpdatePlayerInfo() {
		labName.text = _playerSyncInfo.PlayerName;
		_playerName = _playerSyncInfo.PlayerName;
		labLevel.text = string.Format(LanUtil.GetLanStr(1038), _playerSyncInfo.PlayerLevel);
		labVip.text = string.Format(LanUtil.GetLanStr(1038), _playerSyncInfo.VipLevel);
		labFightCapacity.text = _playerSyncInfo.Fighting.ToString();

		UpdateCharacterList(_playerSyncInfo.GetCharacterSyncInfo());
	}

	/// <summary>
	/// Fills item views in order and hides the rest. For example, with 3 views and 5 characters,
	/// views 0 to 2 are reused and 2 clones are added. With 5 views and 2 characters, views 2 to 4
	/// are hidden.
	/// </summary>
	void UpdateCharacterList(List<CharacterSyncInfo> characterSyncInfo) {
		int size = characterSyncInfo.Count;
		int i = 0;
		for(; i < size; i++) {
			CharacterItemInfo characterItem;

			if(i < _characterList.Count) {
				characterItem = _characterList[i];
			} else {
				Transform trans = _characterItem.transform;
				// A clone copies the template's world position and rotation and is then placed
				// under the same parent and given the same local scale. This keeps it inside the
				// grid before Reposition.
				characterItem = Instantiate<CharacterItemInfo>(_characterItem, trans.position, trans.rotation);
				characterItem.transform.parent = trans.parent;
				characterItem.transform.localScale = trans.localScale;
				_characterList.Add(characterItem);
			}
			characterItem.SetCharacter(characterSyncInfo[i]);
			characterItem.gameObject.SetActive(true);
		}

		// Continues from where the first loop stopped, so only views beyond the character count
		// are hidden.
		size = _characterList.Count;
		for(; i < size; i++) {
			_characterList[i].gameObject.SetActive(false);
		}
		characters.Reposition();
	}
	#endregion

	#region event CallBack
	void OnChatClick() {
		Singleton<UIManager>.Instance.OpenPanel(PanelType.ChatPanel, false, null, null);
		Singleton<GameManager>.Instance.ChatMgr.SelectWhisperPlayer(_playerName);
		// The chat panel is opened and its whisper target is set to the shown name before this
		// panel closes.
		_openClosePanel.Close();
	}

	void OnBlackClick() {
		FriendMgr friendMgr = Singleton<GameManager>.Instance.FriendMgr;
		// Whether the player is already a friend only changes the confirmation text. Both branches
		// lead to ConfirmAddBlack.
		bool isBlackPlayer = friendMgr.IsInRelationshipList(RelationshipType.FriendsList, _playerInfo.playerId);
		if(!isBlackPlayer) {
			Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(5007), _playerName), ConfirmAddBlack);
		} else {
			Singleton<AlertMgr>.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(129367), ConfirmAddBlack);
		}
	}

	void ConfirmAddBlack(bool yesOrNo) {
		if(!yesOrNo) {
			return;
		}

		AddRelationshipResult result = Singleton<GameManager>.Instance.FriendMgr.AddRelationshipPlayer(RelationshipType.BlackList, _playerInfo.playerId);
		// Only ExceedMaxCount and AlreadyExist show a tip. Any other failure shows nothing.
		if(result != AddRelationshipResult.Success) {
			AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
			if(result == AddRelationshipResult.ExceedMaxCount) {
				alertMgr.OpenSimpleTips(LanUtil.GetLanStr(5049));
			} else if(result == AddRelationshipResult.AlreadyExist) {
				alertMgr.OpenSimpleTips(LanUtil.GetLanStr(5050));
			}
		}
	}

	void OnAddFriendClick() {
		FriendMgr friendMgr = Singleton<GameManager>.Instance.FriendMgr;
		// A blacklisted player is refused with a tip before any request is sent.
		if(friendMgr.IsInRelationshipList(RelationshipType.BlackList, _playerInfo.playerId)) {
			Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(129362));
			return;
		}

		AddRelationshipResult result = Singleton<GameManager>.Instance.FriendMgr.AddRelationshipPlayer(RelationshipType.FriendsList, _playerInfo.playerId);
		if(result != AddRelationshipResult.Success) {
			AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
			if(result == AddRelationshipResult.ExceedMaxCount) {
				alertMgr.OpenSimpleTips(LanUtil.GetLanStr(129366));
			}
		}
	}

	void OnRelationshipListRefresh() {
		if(!_openClosePanel.IsOpened) {
			return;
		}

		UpdateFriendRelationshipBtnState();
	}

	void OnAddRelationship(RelationshipType type, AddRelationshipResult result) {
		// Failed changes and changes made while the panel is closed leave the buttons as they are.
		if(!_openClosePanel.IsOpened || result != AddRelationshipResult.Success) {
			return;
		}

		UpdateFriendRelationshipBtnState();
	}

	void OnRemoveRelationship(RelationshipType type, RemoveRelationshipResult result) {
		if(!_openClosePanel.IsOpened || result != RemoveRelationshipResult.Success) {
			return;
		}

		UpdateFriendRelationshipBtnState();
	}

	/// <summary>
	/// Chooses the button set. Viewing yourself shows chat disabled and hides the others. A
	/// stranger gets all three buttons. A blacklisted player shows only the black marker. A friend
	/// gets chat and blacklist but not add-friend.
	/// </summary>
	void UpdateFriendRelationshipBtnState(SystemType systemType = SystemType.None) {
		FriendMgr friendMgr = Singleton<GameManager>.Instance.FriendMgr;
		bool isInBlackList = friendMgr.IsInRelationshipList(RelationshipType.BlackList, _playerInfo.playerId);
		bool isInFriendList = friendMgr.IsInRelationshipList(RelationshipType.FriendsList, _playerInfo.playerId);
		bool isCheckSelf = _playerInfo.playerId == Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerId;

		if(isCheckSelf) {
			chatBtn.gameObject.SetActive(true);
			chatBtn.isEnabled = false;

			addBlackBtn.gameObject.SetActive(false);
			addFriendBtn.gameObject.SetActive(false);

			blackObj.gameObject.SetActive(false);
		} else if(!isInBlackList && !isInFriendList) {
			chatBtn.gameObject.SetActive(true);
			// Chat is clickable only when OfflineTime is -1.
			chatBtn.isEnabled = _playerSyncInfo.OfflineTime == -1;

			addBlackBtn.gameObject.SetActive(true);

			addFriendBtn.gameObject.SetActive(true);

			blackObj.gameObject.SetActive(false);
		} else if(isInBlackList) {
			chatBtn.gameObject.SetActive(false);

			addBlackBtn.gameObject.SetActive(false);
			addFriendBtn.gameObject.SetActive(false);

			blackObj.gameObject.SetActive(true);
		} else {
			chatBtn.gameObject.SetActive(true);
			chatBtn.isEnabled = _playerSyncInfo.OfflineTime == -1;

			addBlackBtn.gameObject.SetActive(true);
			addFriendBtn.gameObject.SetActive(false);

			blackObj.gameObject.SetActive(false);
		}

		if(systemType == SystemType.WorldBoss) {
			chatBtn.gameObject.SetActive(false);
		}

		// Buttons may have been hidden or shown above, so the grid is laid out again.
		interactiveGrid.repositionNow = true;
	}
	#endregion
}
