using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, CharacterSetting> _configs;
    [SerializeField]
    private List<CharacterSetting> _configList;

    public CharacterSetting GetConfigById(int id)
    {
        CharacterSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CharacterSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CharacterSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CharacterSetting>();
        _configList.AddRange(_configs.Values);
    }
}
