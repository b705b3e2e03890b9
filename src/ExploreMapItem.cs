using UnityEngine;

/// <summary>
/// One level on the explore map; levelId is set in the prefab. Clicking the item raises
/// SelectEvent with that id.
/// </summary>
public class ExploreMapItem : MonoBehaviour
{
    public int levelId;
    public UIButton button;
    public UILabel letterLabel;
    public GameObject exploredMark;

    public event Callback<int> SelectEvent;

    public int LevelId
    {
        get { return levelId; }
    }

    void Awake()
    {
        if (button == null || letterLabel == null || exploredMark == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapItem component not bind!");
        }
        EventDelegate.Add(button.onClick, OnClick);
    }

    public void UpdateItemInfo()
    {
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        ExploreCopyConfig cfg = ExploreMgr.GetExploreCopyConfig(levelId);
        letterLabel.text = cfg.CopyLetter;
        exploredMark.SetActive(mgr.IsFinishExplored(levelId));
    }

    void OnClick()
    {
        if (SelectEvent != null)
        {
            SelectEvent(levelId);
        }
    }
}
