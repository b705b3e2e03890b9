/*
 * Head plate above a character. It shows the player's name with their level, a VIP icon, the
 * character name coloured by stage, and a title as text or picture. For the Enemy camp it reads
 * the player from MainSceneMgr once when set. For other camps it reads the main player and
 * refreshes on the main player's level, VIP, name and stage-up events. Its check button opens the
 * other-player panel for the stored player id.
 */
using System.Text;

using UnityEngine;

public class PlayerHeadPanel : HeadPanel {
	public UILabel labPlayerName;
	public UILabel labCharacterName;

	/// <summary>
	/// title node to attach title
	/// </summary>
	public Transform titlePos;

	public UISprite nameBack;
	public UISprite vipIcon;
	public UIButton checkBtn;

	public UIFollowTarget followTarget;

	/// <summary>
	/// Widgets whose depths are set as a block so different plates do not overlap in draw order.
	/// </summary>
	public UIWidget[] componentWidgetList;

	public UILabel playerLabTitle;
	public UISprite playerSprTitle;

	private long _playerId;
	private int _characterId;
	private Camp _camp;

	/// <summary>
	/// Lowest depth any plate widget gets.
	/// </summary>
	public const int MIN_WIDGET_DEPTH = 20;

	void Awake() {
		if(labPlayerName == null || labCharacterName == null || nameBack == null
			|| vipIcon == null || checkBtn == null || followTarget == null) {
			if(Global.DEBUG) {
				Debug.LogError("PlayerHeadPanel component not bind!");
			}
		}

		EventDelegate.Add(checkBtn.onClick, OnCheckPlayerInfo);

		GameManager gameManager = Singleton<GameManager>.Instance;
		gameManager.MainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
		gameManager.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
		gameManager.MainPlayer.OnCharacterNameChangedEvent += OnCharacterNameChangedEvent;
	}

	void OnDestroy() {
		GameManager gameManager = Singleton<GameManager>.Instance;
		if(gameManager != null) {
			gameManager.MainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
			gameManager.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
			gameManager.MainPlayer.OnCharacterNameChangedEvent -= OnCharacterNameChangedEvent;
		}
	}

	public override void SetPlayerInfo(Camp type, long playerId, CharacterSyncInfo character, int characterId, Transform target, Vector3 targetOffset, int depth) {
		_playerId = playerId;
		_characterId = characterId;
		_camp = type;

		// Enemies are shown from MainSceneMgr data with a white name. Other camps are shown from
		// the main player's data with a green name. The check button and name background appear
		// only for enemies.
		bool isEnemy = (type == Camp.Enemy);
		if(isEnemy) {
			GameManager gameManager = Singleton<GameManager>.Instance;
			PlayerSyncInfo info = gameManager.MainSceneMgr.GetOtherPlayerInfoById(_playerId);
			// An enemy's character name is set only when a CharacterSyncInfo is supplied.
			// Otherwise the previous text stays.
			vipIcon.gameObject.SetActive(info.VipLevel > 0);
			labPlayerName.text = GetPlayerName(info.PlayerName, info.PlayerLevel);
			labPlayerName.color = Color.white;
			if(character != null) {
				SetCharacterName(character.CharacterId, character.StageLevel);
			}
		} else {
			UpdatePlayerInfo();
		}
		checkBtn.gameObject.SetActive(isEnemy);
		nameBack.gameObject.SetActive(isEnemy);
		followTarget.targetOffset = targetOffset;
		followTarget.Target = target;
		SetComponentDepth(depth);
	}	

	public override void SetCharaterTitleInfo(int id,int titleLevel,Transform target,Vector3 offset,int depth) {
		// A title id of 0 hides both title widgets. An id with no config leaves them as they were.
		if(id == 0) {
			playerLabTitle.gameObject.SetActive(false);
			playerSprTitle.gameObject.SetActive(false);
			return;
		}
		TitleConfig titleConfig = TitleMgr.GetTitleConfig(id);
		if(titleConfig == null) {
			return;
		}
		// The title level picks the display form. A value that is neither Pic nor Lable hides both
		// widgets.
		TitleOverViewType type = (TitleOverViewType)titleLevel;
		playerSprTitle.gameObject.SetActive(type == TitleOverViewType.Pic);
		playerLabTitle.gameObject.SetActive(type == TitleOverViewType.Lable);
		if(type == TitleOverViewType.Lable) {
			playerLabTitle.text = LanUtil.GetLanStr(titleConfig.TitleName);
		} else if(type ==TitleOverViewType.Pic) {
			ResourceConfig iconcfg = null;
			ResourceConfig.Resource iconRes = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, titleConfig.ShowID,out iconcfg);
			// The sprite changes only when the resource names one. Otherwise the previous sprite
			// stays.
			if(!string.IsNullOrEmpty(iconRes.iconSprite)) {
				playerSprTitle.atlas = iconcfg.IconAtlas;
				playerSprTitle.spriteName = iconRes.iconSprite;
			}
		}
		SetComponentDepth(depth);
	}

	/// <summary>
	/// Each plate gets its own block of depths. For example, depth 2 with 4 widgets gives 2*4+0+20
	/// = 28 up to 31, and depth 3 gives 32 to 35.
	/// </summary>
	private void SetComponentDepth(int depth) {
		int widgetCount = componentWidgetList.Length;
		for(int i = 0; i < widgetCount; i++) {
			componentWidgetList[i].depth = depth * widgetCount + i + MIN_WIDGET_DEPTH;
		}
	}

	#region event callback
	void OnPlayerAttributeChanged(PlayerAttributeType type, int value) {
		// Enemy plates show another player, so the main player's events do not apply to them.
		if(_camp == Camp.Enemy) {
			return;
		}
		bool shouldUpdate = (type == PlayerAttributeType.Level) || (type == PlayerAttributeType.VipLevel);
		if(!shouldUpdate) {
			return;
		}
		UpdatePlayerInfo();
	}

	void OnCharacterNameChangedEvent(string newName, string oldName) {
		if(_camp == Camp.Enemy) {
			return;
		}
		UpdatePlayerInfo();
	}

	void UpdatePlayerInfo() {
		GameManager gameManager = Singleton<GameManager>.Instance;
		MainPlayer mainPlayer = gameManager.MainPlayer;
		PlayerBaseInfo info = mainPlayer.PlayerInfo;
		vipIcon.gameObject.SetActive(info.VipLevel > 0);
		labPlayerName.text = GetPlayerName(info.PlayerName, info.PlayerLevel);
		labPlayerName.color = Color.green;

		Character character = mainPlayer.GetCharacterById(_characterId);
		// A character the main player does not hold gets stage 0 for its name colour.
		int stageLevel = (character != null) ? character.Info.StageLevel : 0;

		SetCharacterName(_characterId, stageLevel);
	}

	void OnCharacterInfoChanged(Character character, CharacterChangedType type) {
		if(_camp == Camp.Enemy) {
			return;
		}
		// Only a stage-up of this plate's own character changes what is shown.
		if(character.Info.CharId != _characterId || type != CharacterChangedType.StageUp) {
			return;
		}
		UpdatePlayerInfo();
	}
	#endregion

	#region func
	private string GetPlayerName(string name, int level) {
		// Clears and reuses the shared global builder. The result is the localized prefix, then
		// the level, a space and the name, for example prefix + "35 Name".
		StringBuilder builder = Global.defaultStringBuilder;
		builder.Clear();
		builder.Append(LanUtil.GetLanStr(30));
		builder.Append(level);
		builder.Append(" ");
		builder.Append(name);
		return builder.ToString();
	}

	private void SetCharacterName(int characterId, int stageLevel) {
		CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(characterId);
		labCharacterName.text = LanUtil.GetLanStr(config.Name);
		labCharacterName.color = Singleton<ColorConfig>.Instance.GetStageColor(stageLevel);
	}

	public override void ReleaseFollowTarget() {
		followTarget.Target = null;
	}

	private void OnCheckPlayerInfo() {
		// Uses SystemType.Character, which OtherPlayerInfo.UpdatePanel resolves through
		// MainSceneMgr.
		OtherPlayerInfo.PlayerInfo info = new OtherPlayerInfo.PlayerInfo(SystemType.Character, _playerId);
		Singleton<UIManager>.Instance.OpenPanel(PanelType.OtherPlayerInfoPanel, false, info, null);
	}

	#endregion
}
