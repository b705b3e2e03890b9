using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The small explore map on ExplorePanel: the same levels and lines as ExploreMapPanel, with a
/// mark on the current level.
/// </summary>
public class ExploreMapMinPanel : MonoBehaviour
{
    public List<ExploreMapItem> mapList;
    public List<ExploreMapLine> mapLineList;
    public Transform curLevelMark;

    void Awake()
    {
        if (mapList == null || mapLineList == null || curLevelMark == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapMinPanel component not bind!");
        }
    }

    public void UpdateMap()
    {
        for (int i = 0; i < mapList.Count; i++)
        {
            mapList[i].UpdateItemInfo();
        }
        for (int i = 0; i < mapLineList.Count; i++)
        {
            mapLineList[i].SetExploredState();
        }

        int curLevelId = GameManager.Instance.ExploreMgr.CurLevelId;
        ExploreMapItem curItem = null;
        for (int i = 0; i < mapList.Count; i++)
        {
            if (mapList[i].LevelId == curLevelId)
            {
                curItem = mapList[i];
                break;
            }
        }
        // Before the first run there is no current level, and the mark is hidden.
        curLevelMark.gameObject.SetActive(curItem != null);
        if (curItem != null)
        {
            curLevelMark.parent = curItem.transform;
            curLevelMark.localPosition = Vector3.zero;
        }
    }
}
