/*
 * Serialized holder for the list of login reward config rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LoginRewardConfigs
{
    [SerializeField]
    private List<LoginRewardConfig> _configList;
}
