using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shown when the level just left branches: lists the routes with their conditions, and on
/// confirm lets the map move on to the level the server chose.
/// </summary>
public class ExploreMapForkTipPanel : MonoBehaviour
{
    public ExploreMapPanel mapPanel;
    public UILabel tipLabel;
    public UIButton confirmBtn;

    void Awake()
    {
        if (mapPanel == null || tipLabel == null || confirmBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapForkTipPanel component not bind!");
        }
        EventDelegate.Add(confirmBtn.onClick, OnConfirm);
    }

    public void OpenForkTip(int levelId)
    {
        List<string> tipList = GameManager.Instance.ExploreMgr.GetForkTipsList(levelId);
        tipLabel.text = string.Join("\n", tipList.ToArray());
        gameObject.SetActive(true);
    }

    void OnConfirm()
    {
        gameObject.SetActive(false);
        mapPanel.StartNextLevel();
    }
}
