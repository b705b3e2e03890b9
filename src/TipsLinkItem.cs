/*
 * One drop-source link button in the item tips list. UpdateDropBtn stores the target and builds
 * the texts by system type: levels, lottery or anything else. Each path ends in
 * SetDropDescription, which formats the description for the unlocked or locked case, tints the
 * button and shows a badge chosen by param3. A click raises OnLinkClick with the target stored
 * last.
 */
using UnityEngine;

public class TipsLinkItem : MonoBehaviour
{
	public UIButton btnLink;
	public UILabel labSystemName;
	public UILabel labLinkDes;

    public UISprite recommendImg;
    public UISprite highProbabilityImg;
	private TargetSystem _targetSystem;
	public delegate void OnClick(TargetSystem target);
	public event OnClick OnLinkClick;

	public void Start()
	{
		if (btnLink == null || labSystemName == null || labLinkDes == null || recommendImg == null || highProbabilityImg == null)
		{
			if (Global.DEBUG)
			{
				Debug.LogError("TipsLinkItem component not bind");
			}
		}

		// The click handler is attached in Start, so a freshly cloned button gets it once it
		// starts.
		EventDelegate.Add(btnLink.onClick, OnClickLinkBtn);
	}

	private void OnClickLinkBtn()
	{
		if (OnLinkClick != null)
		{
			OnLinkClick(_targetSystem);
		}
	}

	public void UpdateDropBtn(TargetSystem system)
	{
		_targetSystem = system;

		SystemType type = (SystemType)system.systemType;
		if (type == SystemType.Levels)
		{
			SetLevelDropLink(system);
		}
		else if(type == SystemType.Lottery)
		{
			SetLotteryLink(system);
		}
		else
		{
			SetOtherDropLink(system);
		}
	}

	private void SetLotteryLink(TargetSystem system)
	{
		SystemType type = (SystemType)system.systemType;
		Character.CharacterQualityType lotteryType = (Character.CharacterQualityType)system.param1;
        GameManager gameMgr = GameManager.Instance;
        SystemUnlockMgr systemMgr = gameMgr.SystemUnLockMgr;
        bool active = systemMgr.IsSystemUnlock(type);
		string systemName = string.Empty;
		string dropDes = string.Empty;

        // Lottery type 0 and Silver each have their own texts. Any other type also needs the
        // LotterySpecial privilege to be open before it counts as active.
        if ((int)lotteryType == 0)
        {
            systemName = LanUtil.GetLanStr(3913);
            dropDes = LanUtil.GetLanStr(3914);
        }
        else if (lotteryType == Character.CharacterQualityType.Silver)
        {
            systemName = LanUtil.GetLanStr(3954);
            dropDes = LanUtil.GetLanStr(3955);
        }
        else
        {
            systemName = LanUtil.GetLanStr(3956);
            dropDes = LanUtil.GetLanStr(3957);

            PrivilegeInfo info = gameMgr.VipMgr.GetVipInfo(PrivilegeID.LotterySpecial);
            active = active && info.IsFunctionOpen();
        }

		SetDropDescription(active, systemName, dropDes);
	}

	private void SetLevelDropLink(TargetSystem system)
	{
		int levelId = system.param1;
        int levelSn = LevelConfigs.GetLevelIdByDifficultId(levelId);
		LevelConfig config = ConfigManager.Instance.Level.GetConfigById(levelSn);
		if (config != null)
		{
            LevelDifficulty levelType = LevelConfigs.GetDifficultByDifficultId(levelId);
			bool active = MainSceneUIManager.IsLevelUnlocked(levelId);
			string systemName = active ? LanUtil.GetLanStr(3901) : LanUtil.GetLanStr(3945);
            if (levelType == LevelDifficulty.Elite)
			{
                systemName = active ? LanUtil.GetLanStr(3903) : LanUtil.GetLanStr(3946);
			}
			// The chosen format takes config.Id / 100 and the serial; for example, Id 1203 gives
			// 12. This text goes to the name label, and the level's own name goes to the
			// description.
			string dropDes = string.Format(systemName, config.Id / 100, config.Serial);
			systemName = LanUtil.GetLanStr(config.LevelName);

			SetDropDescription(active, dropDes, systemName);
		}
	}

	private void SetOtherDropLink(TargetSystem system)
	{
		SystemType type = (SystemType)system.systemType;
        GameManager gameMgr = GameManager.Instance;
        SystemUnlockMgr systemMgr = gameMgr.SystemUnLockMgr;
		bool active = false;
		if (type == SystemType.GangInstance)
		{
            // A gang instance counts as active only when the gang system is unlocked and the
            // player has a gang.
            active = systemMgr.IsSystemUnlock(SystemType.Gang) && gameMgr.GangMgr.HasGang;
		}
		else
		{
            active = systemMgr.IsSystemUnlock(type);
		}
		
		// For these systems, param1 and param2 are language ids for the name and description.
		string systemName = LanUtil.GetLanStr(system.param1);
		string dropDes = LanUtil.GetLanStr(system.param2);
		SetDropDescription(active, systemName, dropDes);
	}

	private void SetDropDescription(bool isActive, string systemName, string dropDes)
	{
		if (isActive)
		{
			// Active links wrap the description in format 3943. Locked ones use 3944 together with
			// a level or non-level hint text.
			dropDes = string.Format(LanUtil.GetLanStr(3943), dropDes);
		}
		else
		{
			SystemType type = (SystemType)_targetSystem.systemType;
			string sysText = type == SystemType.Levels ? LanUtil.GetLanStr(3902) : LanUtil.GetLanStr(3904);
			dropDes = string.Format(LanUtil.GetLanStr(3944), dropDes, sysText);
		}
		labSystemName.text = systemName;
		labLinkDes.text = dropDes;
		bool recommend = _targetSystem.param3 == 1;
		// The tint uses color index 35 only for an active link with param3 == 1, and index 0
		// otherwise. The same color is applied to the normal, hover and pressed states.
		int index = recommend && isActive ? 35 : 0;
		Color btnColor = Singleton<ColorConfig>.Instance.GetColor(index);
		btnLink.defaultColor = btnColor;
		btnLink.hover = btnColor;
		btnLink.pressed = btnColor;

        // Locked links desaturate whichever badge is shown. param3 values other than 1 and 2 hide
        // both badges.
        Material desaturateMaterial = isActive ? null : UIManager.Instance.DesaturateMaterial;
		if (_targetSystem.param3 == 1)
		{
            highProbabilityImg.gameObject.SetActive(false);
			recommendImg.gameObject.SetActive(true);
            recommendImg.CustomMaterial = desaturateMaterial;
		}
		else if(_targetSystem.param3 == 2)
		{
            recommendImg.gameObject.SetActive(false);
			highProbabilityImg.gameObject.SetActive(true);
            highProbabilityImg.CustomMaterial = desaturateMaterial;
		}
		else
		{
            highProbabilityImg.gameObject.SetActive(false);
			recommendImg.gameObject.SetActive(false);
		}

	}
}
