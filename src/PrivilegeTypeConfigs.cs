/*
 * Serialized list of PrivilegeTypeConfig rows, with no accessor over them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrivilegeTypeConfigs
{
    [SerializeField]
    private List<PrivilegeTypeConfig> _configList;
}
