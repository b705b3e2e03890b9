/*
 * A serialized list of strategy rows, with no lookup by id.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StrategyConfigs
{
    [SerializeField]
    private List<StrategyConfig> _configList;
}
