using System.Collections.Generic;

/// <summary>
/// Joins the events of CampMgr and CampSpecialMgr for one entrance, as the main tabs show them.
/// </summary>
public class BaseCampMgr : GameSystem
{
    private List<BaseMainCamp> _mainCampList = new List<BaseMainCamp>();

    public override void Init()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        gameMgr.CampMgr.OnActivitiesChangeEvent += UpdateBigGiftUnlock;
        gameMgr.CampSpecialMgr.OnActivitiesChangeEvent += UpdateBigGiftUnlock;
    }

    public override void Destroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.CampMgr.OnActivitiesChangeEvent -= UpdateBigGiftUnlock;
            gameMgr.CampSpecialMgr.OnActivitiesChangeEvent -= UpdateBigGiftUnlock;
        }
    }

    /// <summary>
    /// The recharge big-gift entrance (SystemType.ChrageActivve) is shown while one of its events runs.
    /// </summary>
    private void UpdateBigGiftUnlock()
    {
        bool isOpen = GetMainCamp(CampEntranceType.rechargeBigGift).Count > 0;
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.ChrageActivve, isOpen, 0);
    }

    /// <summary>
    /// Ordered by group. The list is reused by the next call.
    /// </summary>
    public List<BaseMainCamp> GetMainCamp(CampEntranceType entranceType)
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        _mainCampList.Clear();
        List<MainCamp> mainCamps = gameMgr.CampMgr.MainCampList;
        for (int i = 0; i < mainCamps.Count; i++)
        {
            if (mainCamps[i].entranceType == entranceType)
                _mainCampList.Add(mainCamps[i]);
        }
        List<MainCampExtend> mainCampExtends = gameMgr.CampSpecialMgr.MainCampList;
        for (int i = 0; i < mainCampExtends.Count; i++)
        {
            if (mainCampExtends[i].entranceType == entranceType)
                _mainCampList.Add(mainCampExtends[i]);
        }
        _mainCampList.Sort(BaseMainCamp.SortByGroup);
        return _mainCampList;
    }
}
