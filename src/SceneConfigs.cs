using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SceneConfigs
{
    [SerializeField]
    private List<SceneConfig> _configList;

    /// <summary>
    /// The scene with the lowest id, or null when the table is empty.
    /// </summary>
    public SceneConfig GetFirstScene()
    {
        SceneConfig first = null;
        for (int i = 0; i < _configList.Count; i++)
        {
            if (first == null || _configList[i].Id < first.Id)
            {
                first = _configList[i];
            }
        }
        return first;
    }
}
