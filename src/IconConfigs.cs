using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Icons of the systems: each row maps a system and a system's own id (a shop currency, an
/// achievement difficulty, ...) to the item id whose icon stands for it.
/// </summary>
[System.Serializable]
public class IconConfigs : ISerializationCallbackReceiver
{
    private Dictionary<IconSystemId, Dictionary<int, int>> _iconIds;
    [SerializeField]
    private List<IconConfig> _configList;

    /// <summary>
    /// The icon id for param in the given system, or 0 when the table has none.
    /// </summary>
    public int GetIconId(IconSystemId systemId, int param)
    {
        int iconId = 0;
        Dictionary<int, int> systemIcons = null;
        if (_iconIds.TryGetValue(systemId, out systemIcons))
        {
            systemIcons.TryGetValue(param, out iconId);
        }

        if (Global.DEBUG && iconId == 0)
        {
            Debug.LogWarning(string.Format("Failed to find IconConfig config for: {0} {1}", systemId, param));
        }

        return iconId;
    }

    public void OnAfterDeserialize()
    {
        _iconIds = new Dictionary<IconSystemId, Dictionary<int, int>>();
        for (int i = 0; i < _configList.Count; i++)
        {
            IconConfig config = _configList[i];
            Dictionary<int, int> systemIcons = null;
            if (!_iconIds.TryGetValue(config.SystemId, out systemIcons))
            {
                systemIcons = new Dictionary<int, int>();
                _iconIds.Add(config.SystemId, systemIcons);
            }
            systemIcons.Add(config.Param, config.IconId);
        }
    }

    public void OnBeforeSerialize()
    {
        // The list is kept as loaded, so there is nothing to rebuild.
    }
}
