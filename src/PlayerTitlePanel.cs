/*
 * Stand-alone title panel that follows a target transform and shows a title as either a text label
 * or a picture. A title id of 0 hides the whole object and drops the target. Otherwise the object
 * is activated, and the form is picked from the title level, as on the player head plate.
 */
using UnityEngine;

public class PlayerTitlePanel : HeadPanel {
	public UILabel playerLabTitle;
	public UISprite playerSprTitle;

	public UIFollowTarget followTarget;


	void Awake() {
		if(playerLabTitle == null || playerSprTitle == null
			|| followTarget == null) {
			if(Global.DEBUG) {
				Debug.LogError("PlayerTitlePanel component not bind!");
			}
		}
	}

	public override void SetCharaterTitleInfo(int id, int titleLevel, Transform target, Vector3 targetOffset, int depth) {
		if(id == 0) {
			Clear();
			return;
		}
		// The object is activated before the config lookup, so an unknown id leaves it visible
		// with its previous contents.
		this.gameObject.SetActive(true);
		TitleConfig titleConfig = TitleMgr.GetTitleConfig(id);
		if(titleConfig == null) {
			return;
		}

		TitleOverViewType type = (TitleOverViewType)titleLevel;
		// Levels that are neither Pic nor Lable leave the widgets and the follow target unchanged.
		if(type != TitleOverViewType.Pic && type != TitleOverViewType.Lable) {
			return;
		}
		playerSprTitle.gameObject.SetActive(type == TitleOverViewType.Pic);
		playerLabTitle.gameObject.SetActive(type == TitleOverViewType.Lable);
		if(type == TitleOverViewType.Lable) {
			playerLabTitle.text = LanUtil.GetLanStr(titleConfig.TitleName);
		} else if(type == TitleOverViewType.Pic) {
			ResourceConfig iconcfg  = null;
			ResourceConfig.Resource iconRes = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, titleConfig.ShowID ,out iconcfg);
			// The sprite changes only when the resource names one.
			if(!string.IsNullOrEmpty(iconRes.iconSprite)) {
				playerSprTitle.atlas = iconcfg.IconAtlas;
				playerSprTitle.spriteName = iconRes.iconSprite;
			}
		}	
		followTarget.targetOffset = targetOffset;
		followTarget.Target = target;
	}

	public void Clear() {
		// Hiding the object and dropping the target together stops a hidden title from following
		// the character.
		this.gameObject.SetActive(false);
		followTarget.Target = null;
	}
}
