/*
 * Holds announcement rows as a serialized list and offers no lookup of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnnouncementConfigs
{
    [SerializeField]
    private List<AnnouncementConfig> _configList;
}
