/*
 * Gives a character a head plate and title. It takes a pooled plate from the main-scene or
 * battle-scene HUD root and passes player and character data to the plate's HeadPanel. Title calls
 * go to the same HeadPanel, and for title levels above 2 they also get a title gif from
 * GlobalDynamicRoot. OnDisable returns the plate to the root it came from and releases the gif.
 */
using UnityEngine;

/// <summary>
/// attach to character root object
/// </summary>
public class PlayerBinder : MonoBehaviour {
	public enum BinderType {
		MainScene,
		BattleScene,
	}
	#region inspector field
	/// <summary>
	/// World-space offset from this transform where the plate is placed. It is also drawn as a
	/// gizmo.
	/// </summary>
	public Vector3 tittleOffset;
	#endregion

	/// <summary>
	/// Passed to the head panel on every bind.
	/// </summary>
	public int characterId;
	#region key component
	private GameObject _tittle;
	private Transform _titleGif;
	private HeadPanel _headPanel;
	#endregion

	/// <summary>
	/// Records which root the current plate came from, so it is returned to that root.
	/// </summary>
	private BinderType _binderType;

	public void SetCharacter(Camp type, int depth, long playerId = 0, CharacterSyncInfo character = null) {
		// Main-scene binding keeps the caller's camp. The battle-scene variant below always binds
		// as Camp.Enemy.
		BindPlayerHud(type, BinderType.MainScene, playerId, character, depth);
	}

	public void SetCharacterEx(int depth, long playerId = 0, CharacterSyncInfo character = null) {
		BindPlayerHud(Camp.Enemy, BinderType.BattleScene, playerId, character, depth);
	}

	public void SetCharacterTitle(int titleId, int titleLevel, int depth, Vector3 offset) {
		// Any earlier gif is returned first, so a new title or a titleId of 0 never leaves an old
		// gif behind.
		this.ReleaseTitleGif();

		if(titleId == 0) {
			return;
		}

		GlobalDynamicRoot mainSceneDynamicRoot = SceneSingleton<GlobalDynamicRoot>.Instance;
		if(mainSceneDynamicRoot == null) {
			if(Global.DEBUG) {
				Debug.LogWarning("MainSceneDynamicRoot is null");
			}
			return;
		}

		// Only levels above 2 get a gif. The head panel still receives the title at every level.
		if(titleLevel > 2) {
			_titleGif = mainSceneDynamicRoot.GetTitleGif(titleId,transform, offset);
		}
		if(_headPanel != null) {
			// The head panel gets the inspector tittleOffset, while the gif uses the offset passed
			// in.
			_headPanel.SetCharaterTitleInfo(titleId, titleLevel, transform, tittleOffset, depth);	
		}
	}

	private void ReleaseTitleGif() {
		GlobalDynamicRoot mainSceneDynamicRoot = SceneSingleton<GlobalDynamicRoot>.Instance;
		// Without a dynamic root, nothing is cleared, including the title on the head panel.
		if(mainSceneDynamicRoot == null) {
			return;
		}
		if(_titleGif != null) {
			mainSceneDynamicRoot.ReleaseTitleGif(_titleGif);
			_titleGif = null;
		}
		if(_headPanel != null) {
			_headPanel.SetCharaterTitleInfo(0, 0, transform, tittleOffset,0);
		}
	}

	void OnDisable() {
		// The plate is released first, so _headPanel is already null when ReleaseTitleGif runs and
		// only the gif is returned.
		this.ReleasePlayerHud();
		this.ReleaseTitleGif();
	}

	private void ReleasePlayerHud() {
		if(_tittle != null) {
			// Stops the plate following this transform before it goes back to the pool.
			_headPanel.ReleaseFollowTarget();
			if(_binderType == BinderType.MainScene) {
				MainSceneHUDRoot root = SceneSingleton<MainSceneHUDRoot>.Instance;
				if(root != null) {
					root.ReleasePlayerTittle(_tittle);
				}
			} else {
				BattleSceneHUDRoot root = SceneSingleton<BattleSceneHUDRoot>.Instance;
				if(root != null) {
					root.ReleasePlayerTittle(_tittle);
				}
			}
			_tittle = null;
			_headPanel = null;
		}
	}

	private void BindPlayerHud(Camp type, BinderType binderType, long playerId, CharacterSyncInfo character, int depth) {
		// A plate already held is reused even if binderType changed since it was taken, and keeps the
		// type of the root it came from, so that it goes back there.
		if(_tittle == null) {
			_binderType = binderType;
			if(_binderType == BinderType.MainScene) {
				MainSceneHUDRoot root = SceneSingleton<MainSceneHUDRoot>.Instance;
				if(root != null) {
					_tittle = root.GetPlayerTittle();
				}
				if(_tittle != null) {
					_headPanel = _tittle.GetComponent<PlayerHeadPanel>();
				}
			} else {
				BattleSceneHUDRoot root = SceneSingleton<BattleSceneHUDRoot>.Instance;
				if(root != null) {
					_tittle = root.GetPlayerTittle();
				}
				if(_tittle != null) {
					_headPanel = _tittle.GetComponent<BattlePlayerHeadPanel>();
				}
			}
			if(_tittle == null) {
				if(Global.DEBUG) {
					Debug.LogWarning("player tittle is null!");
				}
				return;
			}
		}
		// When no plate could be acquired, the method returns earlier, so this line always has a
		// head panel.
		_headPanel.SetPlayerInfo(type, playerId, character, characterId, transform, tittleOffset, depth);
	}

	#region debug
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position + tittleOffset, 0.1f);
	}
	#endregion
}
