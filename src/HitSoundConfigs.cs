/*
 * Holds the hit sound rows and indexes them by Id after deserialization, rebuilding the list from
 * that index before serialization. GetHitSound does not use the index; it scans the list from the
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HitSoundConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, HitSoundConfig> _configs;
    [SerializeField]
    private List<HitSoundConfig> _configList;

    /// <summary>
    /// The sound of a hit by that weapon, that strong, on that armour; empty when none is set.
    /// </summary>
    public string GetHitSound(int weaponType, int hitStrengthType, int armorMaterial)
    {
        for (int i = 0; i < _configList.Count; i++)
        {
            HitSoundConfig config = _configList[i];
            // All three fields must match. The first matching row in list order wins, so a later
            // row with the same combination is never returned.
            if (config.WeaponType == weaponType && config.HitStrengthType == hitStrengthType && config.ArmorMaterial == armorMaterial)
            {
                return config.Sound;
            }
        }
        // A miss gives an empty string, not null.
        return string.Empty;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, HitSoundConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<HitSoundConfig>();
        _configList.AddRange(_configs.Values);
    }
}
