/*
 * Serialized list of RankingSetting rows, with no accessor over them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RankingSettings
{
    [SerializeField]
    private List<RankingSetting> _configList;
}
