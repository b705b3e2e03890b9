/*
 * Holds the serialized list of SpiritSkeletonSetting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpiritSkeletonSettings
{
    [SerializeField]
    private List<SpiritSkeletonSetting> _configList;
}
