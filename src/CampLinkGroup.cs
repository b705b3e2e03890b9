/*
 * Shows one link button per target-system entry, reusing the template and the clones kept in
 * _linkList. Init fills the buttons in order and creates clones beside the template as needed. It
 * then hides leftover buttons and lays out the grid again when more than one button exists. The
 * template must be bound, because Awake adds it as the first pooled button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampLinkGroup : MonoBehaviour {

    public UIGrid linkGrid;
    public StrategyLinkItem templateLink;

    private List<StrategyLinkItem> _linkList = new List<StrategyLinkItem>();


	// Use this for initialization
	void Awake () {
        if (linkGrid == null || templateLink == null )
        {
            if (Global.DEBUG)
            {
                Debug.LogError("linkGrid component not bind!");
            }
        }  
        _linkList.Add(templateLink);
	}
	
    public void Init(List<TextTargetSystem> linkList)
    {
        int count = linkList.Count;
        int i = 0;
        for (; i < count; ++i)
        {
            var item = GetItemIcon(i);
            TextTargetSystem tarGet = GetTargetSystem(linkList[i]);
            item.UpdateLinkInfo(tarGet);
        }

        int itemCount = _linkList.Count;
        for (; i < itemCount; ++i)
        {
            _linkList[i].gameObject.SetActive(false);
        }

        // The check uses the pool size, so hidden clones left from an earlier, longer list still
        // cause a reposition.
        if( _linkList.Count > 1 )
        {
            linkGrid.sorting = UIGrid.Sorting.Horizontal;
            linkGrid.Reposition();
        }
    }

    TextTargetSystem GetTargetSystem(TextTargetSystem target)
    {
        // Targets with systemType 4 are copied with param1 replaced by Mission's last level id for
        // LevelDifficulty.Normal; all other targets pass through unchanged.
        if (target.systemType == 4)
        {
            var gameMgr = GameManager.Instance;
            return new TextTargetSystem
            {
                systemType = target.systemType,
                param1 = gameMgr.Mission.GetLastLevelDifficultId(LevelDifficulty.Normal),
                param2 = target.param2,
                param3 = target.param3,
                param4 = target.param4
            };

        }
        else return target;
    }

    private StrategyLinkItem GetItemIcon(int index)
    {
        StrategyLinkItem ins  = null;
        if (index < _linkList.Count)
        {
            ins = _linkList[index];
        }
        else
        {
            var place = templateLink.transform;
            ins = GameObject.Instantiate(templateLink, place.position, place.rotation) as StrategyLinkItem;
            // Clones take the template's parent and scale, so the grid lays them out alongside it.
            ins.transform.parent = place.parent;
            ins.transform.localScale = place.localScale;
            _linkList.Add(ins);
        }
        ins.gameObject.SetActive(true);
        return ins;
    }
}
