/*
 * Serialized list of DailySetting rows, with no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailySettings
{
    [SerializeField]
    private List<DailySetting> _configList;
}
