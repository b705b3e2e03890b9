using UnityEngine;

/// <summary>
/// Stops the automatic move to the next level. With too few characters or the explore closed the
/// confirm button leaves the map; after a first finish it lets the map go on.
/// </summary>
public class ExploreMapAutoNextTip : MonoBehaviour
{
    public ExploreMapPanel mapPanel;
    public GameObject notEnoughCharTip;
    public GameObject notOpenTip;
    public GameObject finishTip;
    public UIButton confirmBtn;

    private bool _canGoOn;

    void Awake()
    {
        if (mapPanel == null || notEnoughCharTip == null || notOpenTip == null || finishTip == null ||
            confirmBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapAutoNextTip component not bind!");
        }
        EventDelegate.Add(confirmBtn.onClick, OnConfirm);
    }

    public void SetMapAutoNext(ExploreMgr.ExploreAutoEnter enterType)
    {
        bool notEnoughChar = enterType == ExploreMgr.ExploreAutoEnter.NotEnoughChar;
        bool notOpen = enterType == ExploreMgr.ExploreAutoEnter.NotOpen;
        _canGoOn = !notEnoughChar && !notOpen;
        notEnoughCharTip.SetActive(notEnoughChar);
        notOpenTip.SetActive(notOpen);
        finishTip.SetActive(_canGoOn);
        gameObject.SetActive(true);
    }

    void OnConfirm()
    {
        gameObject.SetActive(false);
        if (_canGoOn)
        {
            // The first finish has been shown; AutoNextLevel now moves on.
            GameManager.Instance.ExploreMgr.IsFirstFinish = false;
            mapPanel.AutoNextLevel();
        }
        else
        {
            mapPanel.OnReturnClick();
        }
    }
}
