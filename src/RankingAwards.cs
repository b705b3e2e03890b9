/*
 * Serialized list of RankingAward rows, with no accessor over them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RankingAwards
{
    [SerializeField]
    private List<RankingAward> _configList;
}
