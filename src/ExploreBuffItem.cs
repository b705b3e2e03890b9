/*
 * Drives one buff icon in the explore UI. UpdateItemInfo resets it to its idle look: the first
 * icon name, with the tip and the dead-character label hidden. showEffect switches it to the
 * second icon name, fires the onShowEffect delegates and can show who died. OnShowTips and
 * OnHideTips toggle the tip object.
 */
using UnityEngine;

public class ExploreBuffItem : MonoBehaviour
{
	public GameObject tipGameObj;
	public UILabel desLabel;
	public System.Collections.Generic.List<EventDelegate> onShowEffect;
	public UISprite iconSprit;
	/// <summary>
	/// Index 0 is the idle icon and index 1 the active one, so at least two entries are needed.
	/// </summary>
	public string[] iconName;
	public UILabel deadCharNameLabel;
	
	void Awake()
	{
		if(tipGameObj == null || desLabel == null || iconSprit == null)
		{
			if(Global.DEBUG)
			{
				Debug.LogError("ExploreBuffItem component not bind!");
			}
		}
	}
	
	public void UpdateItemInfo()
	{
		tipGameObj.SetActive(false);
		deadCharNameLabel.gameObject.SetActive(false);
		iconSprit.spriteName = iconName[0];
	    ExploreMgr mgr = Singleton<GameManager>.Instance.ExploreMgr;
		// When IsExperBuff is false, a fixed localized description is shown instead of the level's
		// buff text.
		if (mgr.IsExperBuff)
        {
            desLabel.text = LanUtil.GetLanStr(ExploreMgr.GetExploreCopyConfig(mgr.CurLevelId).EnemyCopyBuffInfo);
        }
        else
        {
			desLabel.text = LanUtil.GetLanStr(101700);
		}
	}
	
	public void showEffect(int charNameId = 0, Camp type = Camp.Player)
	{
        deadCharNameLabel.gameObject.SetActive(charNameId != 0);
		if (charNameId != 0)
        {
			// The player camp and the other camps use different localized format strings, each
			// filled with the character's localized name.
			if (type == Camp.Player)
			{
				deadCharNameLabel.text = string.Format(LanUtil.GetLanStr(101699), LanUtil.GetLanStr(charNameId));
			}
			else
			{
				deadCharNameLabel.text = string.Format(LanUtil.GetLanStr(101800), LanUtil.GetLanStr(charNameId));
			}
		}

		EventDelegate.Execute(onShowEffect);
		iconSprit.spriteName = iconName[1];
	    ExploreMgr mgr = Singleton<GameManager>.Instance.ExploreMgr;  
		desLabel.text = LanUtil.GetLanStr(ExploreMgr.GetExploreCopyConfig(mgr.CurLevelId).EnemyCopyBuffInfo);
    }

	public void OnShowTips()
	{
		tipGameObj.SetActive(true);
	}

	public void OnHideTips()
	{
		tipGameObj.SetActive(false);
	}
}
