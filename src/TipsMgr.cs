/*
 * Picks a random tip text id for a player level. Init builds one bucket per index of the
 * PlayerLevelRange array in global setting 1 and sorts each tip config into the bucket its own
 * PlayerLevelRange names. It then appends bucket 0, the tips shown at every level, to each other
 * bucket and drops it. GetRandTips maps the level to a bucket key through GetLevelGroup and draws
 * one entry uniformly, so Init must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TipsMgr : GameSystem
{
    private Dictionary<int, List<TipsConfig>> _tipsDic = new Dictionary<int, List<TipsConfig>>();

    public override void Destroy()
    {

    }

    public override void Init()
    {
        GlobalSetting globalSetting = Singleton<ConfigManager>.Instance.GlobalSetting.GetConfigById(1);
        for (int i = 0; i < globalSetting.PlayerLevelRange.Length; i++)
        {
            List<TipsConfig> list = new List<TipsConfig>();
            _tipsDic.Add(i, list);
        }
        Dictionary<int, TipsConfig> dic = Singleton<ConfigManager>.Instance.TipsConfig.Configs;
        foreach (var t in dic.Values)
        {
            List<TipsConfig> list = null;
            // A config whose PlayerLevelRange is not a valid bucket index is left out.
            if (_tipsDic.TryGetValue(t.PlayerLevelRange, out list))
            {
                list.Add(t);
            }
        }
        List<TipsConfig> allList = null;
        if (_tipsDic.TryGetValue(0, out allList))
        {
            // Bucket 0 is removed before merging, so its tips end up only in the level buckets,
            // after each bucket's own tips.
            _tipsDic.Remove(0);
            for (int i = 0; i < allList.Count; i++)
            {
                foreach (var keyVal in _tipsDic)
                {
                    List<TipsConfig> list = keyVal.Value;
                    list.Add(allList[i]);
                }
            }
        }
    }

    public int GetRandTips(int level)
    {
        int key = GetLevelGroup(level);
        List<TipsConfig> list = null;
        if (!_tipsDic.TryGetValue(key, out list) || list.Count == 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Tips group id is error!");
            }
            return -1;
        }
        // The int overload of Random.Range excludes the upper bound, so any index of the list can
        // be drawn.
        int index = Random.Range(0, list.Count);
        return list[index].GlobalStringId;
    }

    /// <summary>
    /// Finds the last index whose range value the level exceeds, stopping at the first one it does
    /// not, and caps it one below the last index before adding 1. With ranges 0, 10, 20, 30, level
    /// 15 gives key 2, level 35 gives key 3, and level 5 gives key 1. With a single range value the
    /// key is 0, which Init removed, so GetRandTips returns -1.
    /// </summary>
    private int GetLevelGroup(int level)
    {
        GlobalSetting globalSetting = Singleton<ConfigManager>.Instance.GlobalSetting.GetConfigById(1);
        int group = 0;
        for (int i = 0; i < globalSetting.PlayerLevelRange.Length; i++)
        {
            if (level > globalSetting.PlayerLevelRange[i])
            {
                group = i;
            }
            else
                break;
        }
        if (group == globalSetting.PlayerLevelRange.Length - 1)
        {
            group--;
        }
        return group = group + 1;
    }

}
