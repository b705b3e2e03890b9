using System.Collections.Generic;

/// <summary>
/// 特训: the characters that can train now, for the red dots. Open while SystemUnlockMgr reports
/// the system unlocked.
/// </summary>
public class SpecialTrainingMgr : GameSystem
{
    public event Callback OnCanTrainingChangeEvent;

    private List<int> _curCanTrainingList = new List<int>();

    public List<int> CurCanTrainingList
    {
        get { return _curCanTrainingList; }
    }

    public bool IsSystemOpen
    {
        get { return GameManager.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.SpecialTraining); }
    }

    public bool IsCharcterCanTraining(int characterId)
    {
        return _curCanTrainingList.Contains(characterId);
    }

    public bool IsOtherCharacterCanTraining(int curCharacterId)
    {
        return _curCanTrainingList.Count > 1 || _curCanTrainingList.Count == 1 && _curCanTrainingList[0] != curCharacterId;
    }
}
