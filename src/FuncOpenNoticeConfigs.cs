/*
 * Serializable holder of the notice rows, kept in one private Unity-serialized list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FuncOpenNoticeConfigs
{
    [SerializeField]
    private List<FuncOpenNoticeConfig> _configList;
}
